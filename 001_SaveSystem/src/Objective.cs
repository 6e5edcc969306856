/*
 * Node of the objective graph that ObjectiveManager builds, linked through previous and next, with
 * flags for progress.
 */
using System.Collections.Generic;
using UnityEngine;

public class Objective
{
	public string ID;
	public string scene;
	public bool activated, completed;

	public List<Objective> previous;
	public List<Objective> next;

	public Objective()
	{
		ID = "MISSING";
		scene = "MISSING";
		activated = false;
		completed = false;
	}
	
	public bool CheckPreviousCompleted()
	{
		// With no predecessors it can be unlocked at once; otherwise a single completed
		// predecessor is enough, not all of them.
		if (previous == null || previous.Count == 0)
		{
			return true;
		}

		foreach (Objective obj in previous)
		{
			if (obj.completed)
			{
				return true;
			}
		}
		return false;
	}
}
