/// <summary>
/// The five skills, by their slot in CharacterData.SkillLv.
/// </summary>
public enum SkillID
{
    SkillID_敏捷之靴,
    SkillID_强力钻头,
    SkillID_活力充沛,
    SkillID_幸运光环,
    SkillID_吸金钻头
}
