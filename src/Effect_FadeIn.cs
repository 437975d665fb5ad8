using UnityEngine;

/// <summary>
/// Adds an Animation component, plays the shared clip once, then removes both the Animation and
/// this script.
/// </summary>
public class Effect_FadeIn : Effect
{
    private Animation ani;

    // Use this for initialization
    void Start ()
    {
        ani = this.gameObject.AddComponent<Animation>();
        ani.AddClip(Cover.AniClip_果冻出, "guodong");
        ani.Play("guodong");
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Also stops when nothing is playing, so a clip that ends early or fails to play still
        // triggers cleanup.
        if (ani.IsPlaying("guodong") && ani["guodong"].normalizedTime >= 1
            || !ani.isPlaying)
        {
            Destroy(ani);
            Destroy(this);
        }
	}
}
