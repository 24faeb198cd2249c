using System;
using UnityEngine;

/// <summary>
/// The car-choice buttons call SelectCar with the chosen car's index, which OnCarSelected hands to
/// its listeners, such as InformationPopup.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static event Action<int> OnCarSelected;

	public void SelectCar(int index)
	{
		if (OnCarSelected != null)
			OnCarSelected(index);
	}
}
