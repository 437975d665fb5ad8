/*
 * Pops the menu's buttons in one after another, then waits. On a close request, it fades the whole
 * menu out, shows the sub-screen's menu view and destroys itself. Update drives three states: 0
 * animates the buttons in, 1 is idle, and 2 fades out. Show creates the instance under a fixed
 * name, which static Close later looks up to destroy it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class OptionMenu : MonoBehaviour
{
    private const float SpendTime_MenuIn = 0.5f;
	public static string _class_name = "OptionList";
    public UnityAction Callback_Closed;
    public int curState = 0;
    public int timer = 0;
    private float startTime;

    public Transform[] buttons;
    public Transform trsSubScreen;

	private int goIndex = 0;

    private Transform trsStartPos;

	// Use this for initialization
	void Start ()
    {
        startTime = Time.time;
        //  返回界面
        Button btn = transform.GetComponent<Button>();
        btn.onClick.AddListener(Callback_Close);

        // The last child is left out of the button list and out of the pop-in.
        buttons = new Transform[transform.childCount - 1];
        for (int i = 0; i < buttons.Length; i++ )
        {
            buttons[i] = transform.GetChild(i);
            buttons[i].gameObject.SetActive(false);
        }
        // The callback given to MenuView also starts the fade-out state.
        MenuView.ShowOption( () =>
        {
            UtilityClass.SoundButtonClicked();
            curState = 2;
        });
        trsStartPos = transform.FindChild("StartPos");
    }

	void Update()
	{
		switch (curState)
		{
			case 0:
				// One button starts every 0.05 s. Each moves from 98 units above StartPos's height
				// down to its own place, with an elastic ease over 0.5 s.
				if( goIndex < buttons.Length && Time.time - startTime >= 0.05f)
				{
					Transform each = buttons[goIndex ++];
					each.gameObject.SetActive(true);
                    Hashtable hashTable = new Hashtable();
                    hashTable.Add("position", new Vector3(each.position.x, trsStartPos.position.y + 98, each.position.z));
                    hashTable.Add("time", SpendTime_MenuIn);
                    hashTable.Add("easeType", iTween.EaseType.easeOutElastic);
                    iTween.MoveFrom(each.gameObject, hashTable);
					startTime = Time.time;
				}
				// startTime resets whenever a button starts, so this counts from the last one.
				// With 5 children, state 1 begins 0.5 + 0.25 = 0.75 s after that button.
				if( Time.time - startTime >= SpendTime_MenuIn + 0.05f * transform.childCount )
				{
					curState = 1;
				}
				break;
			// 蹦出完成状态
			case 1:
				break;
			// 关闭状态
			case 2:
				CanvasGroup canGroup = transform.GetComponent<CanvasGroup>();
				// Alpha falls by a full 1 every 0.125 s, so the fade-out lasts about 0.125 s.
				canGroup.alpha -= Time.deltaTime / 0.125f;
				if( canGroup.alpha <= 0)
				{
					trsSubScreen.GetComponent<SubScreen>().ShowMenuView();
					// Close destroys by name, so it removes the object Show named OptionList.
					Close();
				}
				break;
		}
		timer++;
	}

    // 显示
    public static void Show(Transform trsSubScreen, UnityAction Callback_Closed)
    {
        GameObject prefab = Resources.Load<GameObject>( "UI/OptionList");
        GameObject obj = Instantiate(prefab);
		obj.transform.SetParent( GameObject.Find( "FormCanvas").transform);
		obj.name = _class_name;
		obj.SetActive( true);
		OptionMenu script = obj.GetComponent<OptionMenu>();
        script.Callback_Closed = Callback_Closed;
        script.trsSubScreen = trsSubScreen;

		RectTransform rectTrs = obj.GetComponent<RectTransform>();
		rectTrs.localScale = Vector3.one;
		rectTrs.sizeDelta = Vector2.zero;
    }

    #region 事件回调
    
    //  返回上一个界面
    public void Callback_Close()
    {
        UtilityClass.SoundButtonClicked();
        MenuView.Hide();
        curState = 2;
    }
    #endregion

    public static void Close()
    {
        Destroy(GameObject.Find(_class_name));
    }
}
