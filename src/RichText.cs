/*
 * Keeps a scrollable list of rich text entries under one parent. AddText builds each entry as a
 * new child GameObject with a RichTextItem laid out to viewSize.x, a UIDragCamera tied to the
 * sibling draggable camera, and a box collider. It drops the oldest entry once maxCount is
 * reached. UpdateAllPos stacks the entries upward from the newest at the bottom, resets the scroll
 * camera to its start position and restores full alpha on all child labels and sprites; it runs
 * after every AddText and RemoveContent.
 */
using UnityEngine;
using System;
using System.Collections;

public class RichText : MonoBehaviour {
	
	/// <summary>
	/// Static, so ids are shared across all RichText instances; the first id handed out is 1.
	/// </summary>
	private static int itemId = 0;
	
	/// <summary>
	/// Entries in insertion order: index 0 is the oldest and the last is the newest.
	/// </summary>
	private ArrayList allItems;
	
	private UIDraggableCamera draggableCamera;
	
	public int maxCount = 20;
	
	public Vector2 viewSize = new Vector2(500, 180);
	
	private Vector3 camerastartpos = new Vector3(0f, 0f, 0f);
	
	void Awake()
	{
		draggableCamera = transform.parent.GetComponentInChildren<UIDraggableCamera>();
		// The start position is saved so UpdateAllPos can snap the scroll back after each change.
		transform.parent.Find("ScrollCamera").gameObject.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
		camerastartpos = transform.parent.Find("ScrollCamera").localPosition;
	}
	
	private string GetChildNameByIndex(int index) {
		return String.Format("RichTextItem{0:d}", index);
	}
	
	void OnDestroy()
	{
		if (allItems != null) {
			allItems.Clear();
		}
		allItems = null;
	}
	
	private void MoveAll(int yDelta) {
		if (allItems == null || allItems.Count <= 0) {
			return;
		}
		foreach (RichTextItem item in allItems) {
			item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y + yDelta, item.transform.localPosition.z);
		}
	}
	
	private ArrayList GetAllItems() {
		return allItems;
	}
	
	private Vector2 GetViewSize() {
		return viewSize;
	}
	
	private void UpdateAllPos(Vector2 viewSize) {
		
		// Starts at the bottom edge, e.g. viewSize.y 180 gives -90. It walks from newest to
		// oldest, raising yPos by each height before placing, so each entry sits directly above
		// the next newer one.
		float yPos = -(int)(viewSize.y) / 2;
		if (allItems == null) {
			return;
		}
		int count = allItems.Count;
		int allHeight = 0;
		for (int i = count - 1; i >= 0; i--) {
			RichTextItem item = allItems[i] as RichTextItem;
			RichTextParam param = ((Component)item).gameObject.GetComponent<RichTextParam>();
			if (param) 
			{
				yPos += param.size.y;
			}
			else
				yPos += item.GetHeight();

			allHeight += item.GetHeight();
			item.transform.localPosition = new Vector3(0, yPos, -2f);
		}
		
		// Content shorter than the view is shifted up by the gap so the oldest entry sits at the
		// top, e.g. 60 of 180 shifts by 120; the colliders are disabled so those entries take no
		// drag input.
		if (allHeight < viewSize.y) {
			float deltaDistance = viewSize.y - allHeight;//distance
			for (int i = count - 1; i >= 0; i--) {
				RichTextItem item = allItems[i] as RichTextItem;
				Vector3 temp = item.transform.localPosition;
				temp.y += deltaDistance;
				item.transform.localPosition = new Vector3(temp.x, temp.y, temp.z);
			}
			for(int i = gameObject.transform.childCount, j = 0; j < i; j++)
			{
				if(gameObject.transform.GetChild(j).gameObject.GetComponent<BoxCollider>())
					gameObject.transform.GetChild(j).gameObject.GetComponent<BoxCollider>().enabled = false;
			}
		} else {
			for(int i = gameObject.transform.childCount, j = 0; j < i; j++)
			{
				if(gameObject.transform.GetChild(j).gameObject.GetComponent<BoxCollider>())
					gameObject.transform.GetChild(j).gameObject.GetComponent<BoxCollider>().enabled = true;
			}
		}
		
		// The spring is turned off so it can't pull the camera away from the reset position.
		if (draggableCamera.gameObject.GetComponent<SpringPosition>()) {
			draggableCamera.gameObject.GetComponent<SpringPosition>().enabled = false;
		}
		
		draggableCamera.gameObject.transform.localPosition = camerastartpos;
		
		UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in labels)
		{
			label.alpha = 1;
		}
		UISprite[] sprites = gameObject.GetComponentsInChildren<UISprite>();
		foreach(UISprite sprite in sprites)
		{
			sprite.alpha = 1;
		}
	}
	
	public void UpdateAllPos() 
	{
		UpdateAllPos(GetViewSize());
	}
	
	/// <summary>
	/// Adds the text.
	/// </summary>
	/// <returns>The id of the added item.</returns>
	/// <param name="text">Text.</param>
	public int AddText(string text) {
		if (allItems == null) {
			allItems = new ArrayList();
		}
		// With maxCount 20, the 21st add removes and destroys entry 0 first.
		if (allItems.Count >= maxCount) {
			RichTextItem oldItem = allItems[0] as RichTextItem;
			allItems.RemoveAt(0);
			UnityEngine.Object.Destroy(oldItem.gameObject);
		}
		
		itemId++;
		int id = itemId;
		Vector2 viewSize = GetViewSize();
		
		GameObject obj = new GameObject(GetChildNameByIndex(id));
		UIDragCamera draggablecamera = obj.AddComponent<UIDragCamera>();
		draggablecamera.draggableCamera = draggableCamera;
		
		Transform objTransform = obj.transform;
		
		objTransform.parent = transform;
		
		objTransform.gameObject.layer = gameObject.layer;
		
		objTransform.localScale = Vector3.one;
		
		RichTextItem item = obj.AddComponent<RichTextItem>();
		item.id = id;
		item.SetText(text, (int)viewSize.x);
		allItems.Add(item);
		
		int itemHeight = item.GetHeight();
		BoxCollider coll = obj.AddComponent<BoxCollider>();
		// Items lay out downward from their origin, so the collider is centred half the width
		// right and half the height down.
		coll.center = new Vector3(GetViewSize().x / 2, -itemHeight / 2, 0);
		coll.size = new Vector3(viewSize.x, itemHeight, 0);
		
		UpdateAllPos();
		
		// Animations in the new entry play only while it is active in the hierarchy.
		if (item.gameObject.activeInHierarchy) {
			Animation[] anims = item.gameObject.GetComponentsInChildren<Animation>();
			foreach (Animation itemAni in anims) {
				itemAni.Play();
			}
		}
		return id;
	}
	
	private void ClearAllContent() {
		if (allItems == null) {
			return;
		}
		foreach (RichTextItem item in allItems) {
			UnityEngine.Object.Destroy(item.gameObject);
		}
		allItems.Clear();
	}
	
	public void RemoveContent(RichTextItem item) {
		if (allItems == null) {
			return;
		}
		
		if (allItems.Contains(item)) {
			GameObject itemObj = item.gameObject;
			allItems.Remove(item);
			UnityEngine.Object.Destroy(itemObj);
			UpdateAllPos();
		}
	}
	
	private void RemoveContentById(int id) {
		if (allItems == null) {
			return;
		}
		RichTextItem item = null;
		foreach (RichTextItem itemTmp in allItems) {
			if (itemTmp.id == id) {
				item = itemTmp;
				break;
			}
		}
		// Unlike RemoveContent, the entry's GameObject is not destroyed; an unknown id passes null
		// to Remove, which leaves the list unchanged.
		allItems.Remove(item);
		UpdateAllPos();
	}
}
