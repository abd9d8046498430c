/*
 * Lays out one ViewFieldSkirmish per model field, side by side along x at fieldDistance spacing,
 * and stops after numberOfFields lanes. The owner's snail gets playerSize. Each other snail takes
 * the next entry of enemySizes, and the last entry is reused once the list runs out.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp.Game;

public class ViewMapSkirmish : MonoBehaviour
{
	private static float myModelToWorldScale = 1f;

	private List<ViewFieldSkirmish> myFields = new List<ViewFieldSkirmish>();

	public static float MyModelToWorldScale
	{
		get { return myModelToWorldScale; }
	}

	public List<ViewFieldSkirmish> MyFields
	{
		get { return myFields; }
	}

	public void createMapView(Map map, int numberOfFields, float fieldLengthInWorldCoord, Vector3 startPos, float fieldDistance, Vector3 playerSize, List<Vector3> enemySizes)
	{
		exit();
		// -1 matches no player, so with no owner every lane counts as an enemy.
		int ownerId = -1;
		RaceSettings raceSettings = RaceSettings.getRaceSettingsInstance();
		if (raceSettings != null && raceSettings.Owner != null)
		{
			ownerId = raceSettings.Owner.IngamePlayer.Id;
		}
		int lane = 0;
		int enemy = 0;
		foreach (Field field in map.GetFieldList())
		{
			if (lane >= numberOfFields)
			{
				break;
			}
			if (field.Length > 0)
			{
				// Every lane with a positive length overwrites the one static scale. For example,
				// 50 world units over a field of length 100 gives 0.5.
				myModelToWorldScale = fieldLengthInWorldCoord / field.Length;
			}
			Vector3 size = playerSize;
			if (field.MyPlayer.Id != ownerId && enemySizes != null && enemySizes.Count > 0)
			{
				size = enemySizes[Mathf.Clamp(enemy, 0, enemySizes.Count - 1)];
				enemy++;
			}
			GameObject fieldObject = new GameObject("ViewField" + field.FieldId);
			ViewFieldSkirmish fieldView = fieldObject.AddComponent<ViewFieldSkirmish>();
			fieldView.createFieldView(field, startPos + new Vector3(lane * fieldDistance, 0, 0), size);
			myFields.Add(fieldView);
			lane++;
		}
	}

	// the lanes' GameObjects are destroyed by whoever ends the race
	public void exit()
	{
		myFields.Clear();
	}
}
