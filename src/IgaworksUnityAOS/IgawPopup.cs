/*
 * Declares one listener interface with the same two callback methods in three namespaces. Since
 * the namespaces make them distinct types, a class implementing one does not implement the others.
 */
using UnityEngine;
using IgaworksUnityAOS;

//팝업 컨트롤러
namespace IgaworksUnityAOS 
{
	interface IgawLiveOpsPopupUnityEventListener
	{
		void onPopupClick();		
		void onCancelPopupBtnClick();		
	}
}//end

namespace IgaworksUnityAOS.IgawLiveOpsPopupEventManager
{
	interface IgawLiveOpsPopupUnityEventListener
	{
		void onPopupClick();
		void onCancelPopupBtnClick();
	}
}

namespace IgaworksUnityAOS.IgaworksUnityAOS.IgawLiveOpsPopupEventManager
{
	interface IgawLiveOpsPopupUnityEventListener
	{
		void onPopupClick();
		void onCancelPopupBtnClick();
	}
}
