/*
 * Extends UIGrid with manual placement. AddItem puts each new child at the next cell along the
 * arrangement axis and names it from a counter. DelItemByName destroys one child and shifts the
 * later siblings back by one cell. Cell indices are derived from local positions, so children must
 * stay exactly on the cell grid.
 */
using UnityEngine;

public class GridHelper : UIGrid
{
    public GameObject childObject;

    /// <summary>
    /// Never reset, even by DelAllChild, so names stay unique within one grid.
    /// </summary>
    private int mySpecialId=0;

    //给这个列表中添加物体
    public bool AddItem(GameObject obj)
    {
        if (obj == null)
        {
            UtilLog.LogError("no child object!");
            return false;
        }
        // The current child count minus one is the new cell index; with three children and a
        // vertical layout, the item goes to y = -2 * cellHeight.
        int childCount = transform.childCount-1;
        if (arrangement == Arrangement.Vertical)
        {
            obj.transform.localPosition = new Vector3(0, -cellHeight * childCount, 0);
        }
        else
        {
            obj.transform.localPosition = new Vector3(cellWidth * childCount, 0, 0);
        }
        obj.transform.localScale = Vector3.one;
        // Position and scale are set before reparenting, and the parent is assigned afterwards.
        obj.transform.parent = transform;
        obj.name = mySpecialId++ + "";
        return true;
    }

   

    public bool DelItemByName(string specialName)
    {
        if (specialName == null)
        {
            UtilLog.LogError("no child Name!");
            return false;
        }
        Transform child = transform.FindChild(specialName);
        GameObject obj = child != null ? child.gameObject : null;
        if (obj == null)
        {
            UtilLog.LogWarning("can't find this child! please give a right name!");
            return false;
        }

        int childCount = transform.childCount;
        // The index comes from the item's position, not its sibling order.
        int index = getChildIndex(obj);

        Vector3 tempVector = obj.transform.localPosition;
        
        //Destroy item
        Destroy(obj);

        //重新设置位置
        for (int i = index; i < childCount - 1; i++)
        {
            Transform temp = transform.GetChild(i + 1);
            Vector3 tempPosition = Vector3.zero;
            if (arrangement == Arrangement.Vertical)
            {
                tempPosition = new Vector3(0, -cellHeight * i, 0);
            }
            else
            {
                tempPosition = new Vector3(cellWidth * i, 0, 0);
            }
            temp.localPosition = tempPosition;
        }

        return true;

    }

    public void DelAllChild()
    {
        int count = transform.childCount;
        for (int i = 0; i < count; i++)
        {
            // Destroy takes effect after the frame, so the index stays valid while the loop runs.
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    //获得指定nameChild的index
    public  int getChildIndex(GameObject tempItem)
    {
        int count = transform.childCount;
        int index = 0;
        if (arrangement == Arrangement.Vertical)
        {
            // A vertical item at y = -80 with a cellHeight of 40 gives index 2; an off-grid
            // position truncates toward zero.
            index = -(int)(tempItem.transform.localPosition.y / cellHeight);
        }
        else
        {
            index = (int)(tempItem.transform.localPosition.x / cellWidth);
        }
        return index;
    }

    #region reposition

    public void RepositionHelper(int index)
    {
    }
    #endregion

    void Update()
    {

    }
}
