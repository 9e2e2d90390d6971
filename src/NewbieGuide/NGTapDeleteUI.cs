/*
 * Init creates a UI object that is destroyed along with this component. While the component is
 * enabled, a tap registered with the finger manager calls EndGuide, which runs the stored end
 * callback.
 */
using UnityEngine;
using System;

namespace NewbieGuide
{
	/// <summary>
	/// ng tap delete ui.
	/// </summary>
	public class NGTapDeleteUI : NGBase
	{	
		Transform uiTr;
		string uiPath = string.Empty;

		public void Init(string path, string name)
		{
			uiPath = path;
			uiTr = UIManager.InstantiateToParent(path, "/UIRoot/Camera/Stretch/StretchPanel", name);
		}

		void OnEnable () 
		{
			FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 1, OnTap);
		}

		void OnDisable()
		{
			// Undoes the OnEnable registration, so taps made while this step is disabled do not
			// end the guide.
			FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 1);
		}

		bool OnTap(System.Object param)
		{
			EndGuide();
			return true;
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
