/*
 * Lays out the children of this RectTransform as pages of ColumnCount by RowCount cells. Each page
 * is as wide as the parent, and the content grows to parent width times page count. A page is
 * shown by shifting anchoredPosition left by page times the parent width. Init caches both rects,
 * computes cell spacing and hooks up the arrow buttons. Reposition, through UpdateRect, recounts
 * the pages and places every child. The page changes through the buttons, through SetPage or
 * through a drag seen on mouse release. UpdateView then clamps the page, updates the label and
 * dots, and tweens with Effect_MoveTo.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GridPageViewII : MonoBehaviour {
	public float CellWidth = 60f;

	public float CellHeight = 60f;

	public float PageSpacingX;

	public float PageSpacingY;
	
	public int ColumnCount = 3;
	
	public int RowCount = 3;
	
	List<Transform> ChildList = new List<Transform>();

	int oldColumnCount;

	int oldRowCount;

	float cellbgcount;
	
	RectTransform rtFather;

	RectTransform rtrans;

	public int page = 1;

	public Button BtnLeft;

	public Button BtnRight;

	int pageViewCount;

	public Text ShowPageText;
	
	public TogglePoints togglePoints;

	public AudioClip clip翻页;

	float CellSpacingX;

	float CellSpacingY;

	Vector3 oldTransPos;
	float MounseDownX;
	private bool init = false;
	void Start () {
		// The init flag lets Start and Reposition both call Init, since Reposition can run before
		// Start, as it does from AmazingCreatures.
		if(!init){
			Init();
		}
		SetVewRightNow ();
	}
	
	[ContextMenu("Reposition")]
	public void Reposition()
	{
		if(!init){
			Init();
		}
		UpdateRect();
	}

	public void Init()
	{
		init = true;
		if (rtFather == null) {
			rtFather = transform.parent.GetComponent<RectTransform>();
			// Spare width is split into ColumnCount + 1 gaps: parent width 600, PageSpacingX 30
			// and three 120-wide cells give (600 - 60 - 360) / 4 = 45. This is worked out only on
			// the first Init.
			CellSpacingX = (rtFather.rect.width - PageSpacingX*2 - ColumnCount * CellWidth)/(ColumnCount+1) ;

			CellSpacingY = (rtFather.rect.height - PageSpacingY*2 - RowCount * CellHeight)/(RowCount+1) ;
		}
		if (rtrans == null) {
			rtrans = transform.GetComponent<RectTransform>();
			// The content is reset to the origin, and that spot is stored as the position of page
			// zero.
			rtrans.anchoredPosition = new Vector2(0 , 0);
			oldTransPos = rtrans.anchoredPosition;
		}
		if (BtnLeft != null) {
			BtnLeft.onClick.AddListener(subPage);
		}
		if (BtnRight != null) {
			BtnRight.onClick.AddListener(addPage);
		}
		UpdateView ();
	}

	void subPage(){
		SetPage (false);
	}

	void addPage(){
		SetPage (true);
	}

	// Update is called once per frame
	void Update () {
		// Changing ColumnCount or RowCount at runtime causes a relayout on the next frame.
		if(oldColumnCount !=ColumnCount|| oldRowCount != RowCount)
		{
			UpdateRect();
		}
		if (Input.GetMouseButtonDown (0)) {
			// This records the content's x position, not the pointer's. On release the difference
			// decides the page: content moved from 0 to -100 gives 100, which is over 40, so it
			// goes to the next page, and the reverse goes back.
			MounseDownX = transform.position.x;
		} else if (Input.GetMouseButtonUp (0)) {

			MounseDownX -= transform.position.x;
			if(MounseDownX > 40){
				page ++;
				if(clip翻页 != null){
					UtilityClass.PlaySound(clip翻页);
				}
			}else if(MounseDownX < -40){
				page --;
				if(clip翻页 != null){
					UtilityClass.PlaySound(clip翻页);
				}
			}
			MounseDownX = 0;
		}
		// Every release calls UpdateView, so a drag of 40 units or less snaps back to the current
		// page, and a page past either end is clamped.
		if (Input.GetMouseButtonUp(0)) {
			UpdateView();
		}
		if (BtnLeft) {
			// The left arrow is hidden on the first page and the right arrow on the last.
			BtnLeft.gameObject.SetActive(page > 0);
		}

		if (BtnRight) {
			BtnRight.gameObject.SetActive(page < pageViewCount-1);
		}
	}

	public void SetPage(bool add){
		if(clip翻页 != null){
			UtilityClass.PlaySound(clip翻页);
		}
		if(add){
			page += 1;
		}else{
			page -= 1;
		}
		UpdateView ();
	}

	public void SetVewRightNow()
	{
		// Same as UpdateView, but it jumps to the page with no tween. Start uses it for the first
		// placement.
		pageViewCount = pageViewCount==0?1:pageViewCount;
		page = Mathf.Clamp (page, 0, pageViewCount-1);
		if (ShowPageText != null) {
			ShowPageText.text = (page+1) + "/" + pageViewCount;
		}
		if (togglePoints != null) {
			togglePoints.SetCurrentIdx(page);
		}
		Vector3 pos1 = oldTransPos + new Vector3 (-1 * rtFather.rect.width * page, 0, 0);
		transform.GetComponent<RectTransform> ().anchoredPosition = pos1;
	}

	public void UpdateView()
	{
		pageViewCount = pageViewCount==0?1:pageViewCount;
		page = Mathf.Clamp (page, 0, pageViewCount-1);
		if (ShowPageText != null) {
			ShowPageText.text = (page+1) + "/" + pageViewCount;
		}
		if (togglePoints != null) {
			togglePoints.SetCurrentIdx(page);
		}
		Vector3 pos = oldTransPos + new Vector3 (-1 * rtFather.rect.width * page, 0, 0);
		// It only tweens when more than 10 units away. The old Effect_MoveTo is destroyed at once
		// so two tweens never act on the position together.
		if (Mathf.Abs (pos.x - rtrans.anchoredPosition.x) > 10) {
			DestroyImmediate(transform.GetComponent<Effect_MoveTo>());
			Effect_MoveTo effectMoveTo = gameObject.AddComponent<Effect_MoveTo> ();
			effectMoveTo.Setting (pos, 0.2f);
		}
	}

	void UpdateRect()
	{
		oldColumnCount = ColumnCount;
		oldRowCount = RowCount;
		cellbgcount = ColumnCount * RowCount;
		ChildList.Clear();
		for (int i = 0;i < transform.childCount;i++)
		{
			ChildList.Add(transform.GetChild(i));
		}
		
		// For example, 20 children with 3 by 3 cells give ceil(2.22) = 3 pages. No children give
		// 0, which UpdateView and SetVewRightNow treat as 1.
		pageViewCount = Mathf.CeilToInt(transform.childCount/(cellbgcount*1f));
		if (togglePoints != null) {
			togglePoints.SetCount(pageViewCount);
		}
		float rectWidth = rtFather.rect.width * pageViewCount;
		float rectHeight = rtFather.rect.height;
		rtrans.sizeDelta = new Vector2 (rectWidth, rectHeight);
		UpdateCellPos ();
	}

	void UpdateCellPos()
	{
		int index = 0;
		foreach(Transform item in ChildList)
		{
			Vector2 v;
			v = new Vector2();
			// With 9 cells per page and 3 columns, index 13 gives page 1, sheetIndex 4, row 1 and
			// column 1. x is offset by one parent width, and y is negative so rows go downward.
			var page = Mathf.FloorToInt(index / cellbgcount);
			var sheetIndex = Mathf.FloorToInt(index % cellbgcount);
			var rowIndex = Mathf.FloorToInt(sheetIndex / ColumnCount);
			var columnIndex = Mathf.FloorToInt(sheetIndex % ColumnCount);
			v.x = page*rtFather.rect.width + PageSpacingX + (CellSpacingX + (CellWidth + CellSpacingX) * columnIndex);
			v.y = -(PageSpacingY + (CellSpacingY + (CellHeight + CellSpacingY) * rowIndex));
			item.GetComponent<RectTransform>().anchoredPosition = v;
			index++;
		}
	}

}
