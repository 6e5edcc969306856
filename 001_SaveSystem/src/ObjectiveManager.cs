/*
 * Builds the objective graph for the current level and tracks progress. Init keeps the resource
 * entries for this level, the first per ID. It then wires next and previous from the
 * constellation's links and passes the constellation to the objective menu. Complete and reset
 * take a short name, build the full ID, change the flags and rerun CheckObjectives so newly
 * unlockable nodes activate. Init must run first, as it creates dicoObjs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ObjectiveManager : MonoBehaviour
{
	[HideInInspector] public Dictionary<string, Objective> dicoObjs;
	public Dictionary<string, Objective> currentObjs;
	
	Constellation constellation;

	public void Init()
	{
		dicoObjs = new Dictionary<string, Objective>();
		ObjectivesData data = Resources.Load<ObjectivesData>("Objectives");
		foreach (ObjectiveData objData in data.objs)
		{
			if (objData.level == R.get.level.ID && !dicoObjs.ContainsKey(objData.ID))
			{
				Objective objective = new Objective();
				objective.ID = objData.ID;
				objective.scene = objData.scene;

				objective.previous = new List<Objective>();
				objective.next = new List<Objective>();
				dicoObjs.Add(objData.ID, objective);
			}
		}

		constellation = transform.Find("Constellation").GetComponent<Constellation>();
		constellation.Init();
		constellation.Setup();

		foreach (LinkObjective link in constellation.links)
		{
			// A link with an end outside this level's objectives is logged and left out of the
			// graph.
			if (dicoObjs.ContainsKey(link.startPoint.ID) && dicoObjs.ContainsKey(link.endPoint.ID))
			{
				dicoObjs[link.startPoint.ID].next.Add(dicoObjs[link.endPoint.ID]);
				dicoObjs[link.endPoint.ID].previous.Add(dicoObjs[link.startPoint.ID]);
			} else {
				Debug.Log("<color=red>ERROR: </color> Missing objective '"+ link.startPoint.ID +"' or '"+ link.endPoint.ID +"'");
			}
		}

		R.get.ui.objMenu.Setup(constellation);
	}

	//check dans l'ordre si chaque obj est activable: si oui les active
	public void CheckObjectives()
	{
		// Unlocking depends only on completed, not activated, so one pass in any order is enough.
		foreach (KeyValuePair<string, Objective> pair in dicoObjs)
		{
			Objective obj = pair.Value;
			if (!obj.activated && !obj.completed && obj.CheckPreviousCompleted())
			{
				dicoObjs[obj.ID].activated = true;
				R.get.ui.buttonObj.SetNotif(true);
			}
		}
	}

	public void CompleteObjective(string shortName)
	{
		CompleteObjectiveFromSave(shortName);
	}

	public void CompleteObjectiveFromSave(string shortName)
	{
		// Level ID 2 and short name "Door" give "Level2_Door".
		string id = "Level" + R.get.level.ID.ToString() + "_" + shortName;

		if (dicoObjs.ContainsKey(id))
		{
			dicoObjs[id].activated = false;
			dicoObjs[id].completed = true;
			R.get.ui.buttonObj.SetNotif(true);
		} else {
			Debug.Log("<color=red>ERROR: </color> Missing objective '"+ id +"'");
		}
		
		CheckObjectives();
	}

	public void ResetObjective(string shortName)
	{
		string id = "Level" + R.get.level.ID.ToString() + "_" + shortName;

		if (dicoObjs.ContainsKey(id))
		{
			dicoObjs[id].activated = false;
			dicoObjs[id].completed = false;
			// If this objective's predecessor is still completed, the CheckObjectives call below
			// reactivates it and turns the notification back on.
			R.get.ui.buttonObj.SetNotif(false);
		} else {
			Debug.Log("<color=red>ERROR: </color> Missing objective '"+ id +"'");
		}
		
		CheckObjectives();
	}

	public Objective GetObj(string ID)
	{
		if (!dicoObjs.ContainsKey(ID))
		{
			Debug.Log("<color=red>ERROR: </color> Missing objective '"+ ID +"'");
			// An unknown ID gets a fresh "MISSING" objective that is not in the dictionary, so
			// changes to it go nowhere.
			return new Objective();
		}
		return dicoObjs[ID];
	}

	public List<string> GetCompletedObjectives()
	{
		// Keys become short names by taking the text after the last underscore, e.g. "Level2_Door"
		// gives "Door".
		return dicoObjs.Where(x => x.Value.completed).Select(y => y.Key.Split('_').Last()).ToList();
	}
}
