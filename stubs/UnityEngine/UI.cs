// Stand-in for the Unity engine's UnityEngine.UI: Graphic, Image, Text, Selectable, Button.
// Nothing is drawn: each keeps the state the scripts read; a Button runs onClick when the host clicks it.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public class Image : Graphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;
		Sprite m_OverrideSprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		// the sprite shown: the override when there is one
		public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; } }
		// as in Unity, kept within 0..1
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

		// sizes the rect to the sprite's pixels; a blank placeholder sprite has no size of its own, so it leaves the rect as it is
		public void SetNativeSize()
		{
			Sprite s = overrideSprite;
			RectTransform rt = GetComponent<RectTransform>();
			if (s != null && s.rect.width > 0f && rt != null)
				rt.sizeDelta = new Vector2(s.rect.width, s.rect.height);
		}
	}

	public class Text : Graphic
	{
		[SerializeField] Font m_Font;
		[SerializeField] string m_Text = "";

		public Font font { get { return m_Font; } set { m_Font = value; } }
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	// nothing here changes whether a control is interactable: every one is
	public class Selectable : UIBehaviour { }

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } }

		// as in Unity: a left click on an active button runs onClick
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && IsActive())
				m_OnClick.Invoke();
		}
	}
}
