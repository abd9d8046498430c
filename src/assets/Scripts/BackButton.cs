/*
 * Goes back one menu on a button click unless enableAutomaticNavigation is cleared.
 */
using UnityEngine;

public class BackButton : MonoBehaviour
{
	public bool enableAutomaticNavigation = true;
	
	void OnButtonClicked(BaseThreeStateButton btn)
	{
		if (enableAutomaticNavigation)
		{
			MenuHandler.GetInstance().NavigateBack();
		}
	}

}
