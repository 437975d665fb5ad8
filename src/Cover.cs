/*
 * Plays the title screen's intro as a timed state machine and then hands over to the role
 * selector. Show builds it under the Canvas, and Start hides the star, title, start button and
 * bottom text and queues the first state. Each Update first runs the one-time entry action of a
 * queued nextState, resetting startTime. It then runs the per-frame action of curState, which
 * queues the next state once its time constant or tween ends. Pressing start queues the exit
 * state, which hides the menu, slides the screen up and destroys it once it arrives.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using BelneVia;
using BelneVia.统计;
using UnityEngine.SceneManagement;
using Stores;

public class Cover : SubScreen
{
	/// <summary>
	/// Static copy of the inspector clip, set in Start, so other code can read it without this
	/// instance.
	/// </summary>
	public static AnimationClip AniClip_果冻出;
	public AnimationClip _aniClip_果冻出;
	private Transform newMenu;
	public static string _ObjName="Cover";
	public Transform trsBackground_real;
	public Transform trsStar;
	public Transform trsTitle;
	public Transform trsButStart;
	public Transform trsRectUp;
	private CoverState curState;
	/// <summary>
	/// CoverState_Minus means nothing is queued; any other value here is entered on the next
	/// Update.
	/// </summary>
	private CoverState nextState;
	
	public const float SpendTime_Lightting=2f;
	public const float SpendTime_StarIn=0.25f;
	public const float SpendTime_StarShake=0.25f;
	public const float SpendTime_BackgroudVir=0.25f;
	public const float SpendTime_OptionIn=0.125f;
	public const float SpendTime_StartIn=0.125f;



	private float startTime;
	public Material logoMat;
	public int lastType;
	public Transform trsTextTest;
	public Transform trsBottomText;
	public Texture2D shareTemplate;
	
	private void Awake()
	{

		// Set in Awake so it is in place before this object's Start; the variable tells Mono's
		// binary serializer to use reflection.
		Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
	}
	
	// Use this for initialization
	void Start ()
	{
		// Hands the inspector's template to CaptureScreen, which draws every capture into this
		// same texture.
		CaptureScreen.shareTemplate = shareTemplate;
		AniClip_果冻出=_aniClip_果冻出;
		MenuView.Clear();
		startTime=Time.time;
		Button but_Start=trsButStart.GetComponent<Button>();
		but_Start.onClick.AddListener(
			delegate{
				// Pressing start jumps straight to the exit state from whatever intro state is
				// current; a press during the slide-out does not enter it again.
				if(curState!=CoverState.CoverState_Out)
					nextState=CoverState.CoverState_Out;
			}
		);
		
		RefreshText();
		
		
		trsStar.gameObject.SetActive(false);
		trsTitle.gameObject.SetActive(false);
		trsButStart.gameObject.SetActive(false);
		trsBottomText.gameObject.SetActive(false);


		// The first Update enters CoverState_Nothing, whose background tween starts the chain.
		nextState=CoverState.CoverState_Nothing;
	}
	
	private void RefreshText(){

	}
	
	private void Callback_In_Noting()
	{
		nextState=CoverState.CoverState_StarIn;
	}
	
	private void Callback_ShowRoleSelector()
	{
		RoleSelector.Show().AddComponent<Effect_MoveFromBottom>();
	}
	
	void Update()
	{
		#region test
		// Compared each frame so that RefreshText runs once per language change rather than every
		// frame.
		if(lastType!=MainData.Instance.gameSave.curLanguageType)
		{
			RefreshText();
			lastType=MainData.Instance.gameSave.curLanguageType;
		}
		#endregion
		
		// Entry actions run once here. startTime is reset so that each state's timer counts from
		// its own start.
		if(nextState!=CoverState.CoverState_Minus)
		{
			curState=nextState;
			nextState=CoverState.CoverState_Minus;
			startTime=Time.time;
			switch(curState){
				case CoverState.CoverState_Nothing:
					Hashtable htColor=new Hashtable();
					htColor.Add("color",Color.white);
					// iTween sends Callback_In_Noting to this object after the 1-second fade from
					// white, which queues StarIn; Nothing has no timer of its own.
					htColor.Add("oncomplete","Callback_In_Noting");
					htColor.Add("oncompletetarget",gameObject);
					htColor.Add("time",1f);
					iTween.ColorFrom(trsBackground_real.gameObject,htColor);
					break;
				case CoverState.CoverState_StarIn:
					
					trsStar.gameObject.SetActive(true);
					trsStar.gameObject.AddComponent<Effect_FadeIn>();

					break;
				case CoverState.CoverState_StarShake:
					break;
				case CoverState.CoverState_TitleIn:
					
					trsTitle.gameObject.SetActive(true);
					// Grows the title from 3x to its normal scale over SpendTime_OptionIn (0.125
					// s); the TitleIn update waits for this tween to end.
					iTween.ScaleFrom(trsTitle.gameObject,new Vector3(3f,3f,1f),SpendTime_OptionIn);
					break;
				case CoverState.CoverState_BackgroundVir:
					break;
				case CoverState.CoverState_StartIn:
					trsButStart.gameObject.SetActive(true);
					trsButStart.gameObject.AddComponent<Effect_FadeIn>();
					
					break;
				case CoverState.CoverState_Play:
					ShowMenuView();
					break;
				case CoverState.CoverState_ExpgameIn:
					trsBottomText.gameObject.SetActive(true);
					break;
				case CoverState.CoverState_Out:
					
					MenuView.Hide();
					
					Hashtable ht=new Hashtable();
					ht.Add("position",trsRectUp.position);
					ht.Add("time",0.3f);
					ht.Add("easetype",iTween.EaseType.linear);
					iTween.MoveTo(gameObject,ht);
					
					
					// The role selector appears at 0.2 s, before the 0.3 s slide ends, so the two
					// overlap.
					Invoke("Callback_ShowRoleSelector",0.2f);
					break;
			}
		}
		switch(curState){
			case CoverState.CoverState_Nothing:
				break;
			case CoverState.CoverState_StarIn:
				//Logo在转动
				StartRotate();
				if(Time.time-startTime>=SpendTime_StarIn)
				{
					nextState=CoverState.CoverState_StarShake;
				}
				break;
			case CoverState.CoverState_StarShake:
				//Logo在转动
				StartRotate();
				if(Time.time-startTime>=SpendTime_StarShake)
				{
					nextState=CoverState.CoverState_TitleIn;
				}
				break;
			case CoverState.CoverState_TitleIn:
				//Logo在转动
				StartRotate();
				// Waits for the ScaleFrom tween to land exactly on 1. It then stops the star's
				// tweens and starts a pingpong scale to 1.2 with a 2 s period on the title.
				if(trsTitle.localScale.x==1)
				{
					iTween.Stop(trsStar.gameObject);
					var tweenArg = trsTitle.gameObject.AddComponent<Effect_ObjScaleTween>();
					tweenArg.Setting( 1.2f, 2f);
					nextState=CoverState.CoverState_BackgroundVir;

				}
				break;
			case CoverState.CoverState_BackgroundVir:
				//Logo在转动
				StartRotate();
				//呼吸灯
				Color curLightColor=trsBackground_real.GetComponent<Image>().color;
				// Alpha falls by 10 per second, so a fully opaque background reaches zero after
				// 0.1 s, inside the 0.25 s this state lasts.
				trsBackground_real.GetComponent<Image>().color=new Color(curLightColor.r,curLightColor.g,curLightColor.b,curLightColor.a-10f*Time.deltaTime);
				
				if(Time.time-startTime>=SpendTime_BackgroudVir)
				{
					nextState=CoverState.CoverState_StartIn;
				}
				break;
			case CoverState.CoverState_StartIn:
				//Logo在转动
				StartRotate();
				if(Time.time-startTime>=SpendTime_StartIn)
				{
					nextState=CoverState.CoverState_Play;
				}
				break;
			case CoverState.CoverState_Play:
				//Logo在转动
				StartRotate();
				// Reuses SpendTime_StartIn, so Play lasts 0.125 s before the bottom text appears.
				if(Time.time-startTime>=SpendTime_StartIn)
				{
					nextState=CoverState.CoverState_ExpgameIn;
				}
				break;
			case CoverState.CoverState_ExpgameIn:
				// ExpgameIn queues nothing, so the star keeps turning until start is pressed.
				StartRotate();
				break;
				
			case CoverState.CoverState_Out:
				// The 1-unit tolerance ends the state once the move is close enough to RectUp.
				if(Mathf.Abs(transform.position.y-trsRectUp.position.y)<1f)
				{
					Destroy(gameObject);
				}
				break;
		}
	}

	public override void ShowMenuView() {
		// The option button plays the click sound, opens OptionMenu with ShowMenuView as its
		// callback and hides this menu.
		MenuView.ShowCover(delegate {
			UtilityClass.SoundButtonClicked();
			OptionMenu.Show(transform,ShowMenuView);
			MenuView.Hide();
		});
	}
	
	
	public void StartRotate()
	{
		// Turns the star 5 degrees per second about z, scaled by frame time.
		trsStar.Rotate(new Vector3(0f,0f,5f*Time.deltaTime));
	}
	
	public static GameObject Show()
	{
		GameObject res=Resources.Load<GameObject>("UI/"+"Cover");
		GameObject obj=Instantiate(res);
		obj.name=_ObjName;
		obj.transform.SetParent(GameObject.Find ("Canvas").transform);
		obj.SetActive(true);
		// RectUp is a sibling under the Canvas and the target of the exit slide.
		obj.GetComponent<Cover>().trsRectUp=obj.transform.parent.FindChild("RectUp");
		RectTransform rectTrans=obj.GetComponent<RectTransform>();
		// Parenting keeps the world scale, so local scale is reset to one afterwards.
		rectTrans.localScale=Vector3.one;
		rectTrans.sizeDelta=Vector2.zero;

		return obj;
	}
	public void Callback_Btn_EditFragment(){
		UnityEngine.SceneManagement.SceneManager.LoadScene ("SkinEditor");
	}
}
