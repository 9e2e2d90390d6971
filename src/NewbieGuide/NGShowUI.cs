/*
 * Init creates a named UI object under the stretch panel. When this component is destroyed, that
 * UI object is destroyed with it.
 */
using UnityEngine;

namespace NewbieGuide
{
	/// <summary>
	/// ng create ui.
	/// </summary>
	public class NGShowUI : NGBase
	{
		Transform uiTr;
		string uiPath = string.Empty;

		public void Init(string path, string name)  
		{
			uiPath = path;
			uiTr = UIManager.InstantiateToParent(path, "/UIRoot/Camera/Stretch/StretchPanel", name);
		}

		void OnDestroy()
		{
			if (uiTr != null)
			{
				Destroy(uiTr.gameObject);
			}
		}
	}
}
