/*
 * Fills the UITextList on the same object with three sample lines at Awake, to check text list
 * layout and wrapping.
 */
using UnityEngine;

public class EmailTest : MonoBehaviour
{

    void Awake()
    {

        UITextList textlist = transform.GetComponent<UITextList>();
        if (textlist != null) 
        {
            for (int i = 0; i < 3; i++)
            {
                textlist.Add(((i % 2 == 0) ? "[FFFFFF]" : "[dddddd]") + "这是邮件内容" + "这是邮件内容" + "这是邮件内容" +"这是邮内容" + "这是邮内容" + "这是邮内容"  + "这是邮内容" + "这是邮内容"+ "这是邮"+i + "[-]");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
