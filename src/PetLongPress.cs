/*
 * Tells a long press from a click on a pet item. A pointer down starts a timer, and if the pointer
 * stays down past durationThreshold seconds, Update opens the info bubble once, in the mode that
 * closes on release. Btn_Clicked then skips the item's normal action for that press. Btn_ShowInfo
 * opens the bubble in its timed mode instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//长按时展示宠物详情
public class PetLongPress : UIBehaviour,IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public CeaturesItem item;
    private bool isPointerDown = false;
    private bool longPressTriggered = false;
    private float timePressStarted;
    public float durationThreshold = 0.2f;

    private void Update()
    {
        if (isPointerDown && !longPressTriggered)
        {
            // With the default of 0.2 s, holding for 0.25 s opens the bubble, while lifting or
            // leaving at 0.15 s cancels it.
            if (Time.time - timePressStarted > this.durationThreshold)
            {
                longPressTriggered = true;
                PetInfoBox.Show(item.pet, item.rectInfoAnchor, PetInfoBox.CloseType.起手关闭);
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        timePressStarted = Time.time;
        isPointerDown = true;
        // Reset on each new press, so a later short tap counts as a click again.
        longPressTriggered = false;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        isPointerDown = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPointerDown = false;
    }

    public void Btn_Clicked()
    {
        // longPressTriggered stays true after release, so the click that ends a long press is
        // dropped.
        if (!longPressTriggered)
        {
            item.Btn_ItemClicked();
        }
    }

    public void Btn_ShowInfo()
    {
        PetInfoBox.Show(item.pet, item.rectInfoAnchor, PetInfoBox.CloseType.限时关闭);
    }
}
