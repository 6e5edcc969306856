/*
 * Scales render resolution and Unity quality level to the measured frame rate on mobile and in the
 * editor, and destroys its object on other platforms. Each LateUpdate feeds a frame-rate sample
 * into a queue. Once 30 samples are in, an average of 32 or less asks UpdateQuality for a step
 * down and 38 or more for a step up. UpdateQuality rate-limits these steps, and SetQuality maps
 * the 0–10 level to a resolution scale and quality index.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AutoQualityManager : MonoBehaviour
{
	private void Start()
	{
		if (Application.isEditor == false && Application.isMobilePlatform == false)
		{
				Destroy(this.gameObject);
				return;
		}
		// The last listed resolution is taken as full size, or the current screen size when the
		// list is empty.
		Resolution[] resArray = Screen.resolutions;
		if (resArray.Length == 0)
		{
			resArray = new Resolution[1] { new Resolution() { width = Screen.width, height = Screen.height } };
		}
		_startWidth = resArray.Last().width;
		_startHeight = resArray.Last().height;
		// Swapped so width is the longer side, e.g. 1080x2400 becomes 2400x1080.
		if (_startWidth < _startHeight)
		{
			int oldHeight = _startHeight;
			_startHeight = _startWidth;
			_startWidth = oldHeight;
		}

		fpsQueue = new Queue<int>(fpsQueueCount);
		// Starts at level 6, which is Unity quality 2 at 90% resolution.
		qualityLevel = 6;
		SetQuality(qualityLevel);
	}

	private void LateUpdate()
	{
		// A 0.025 s frame gives 40; unscaled time keeps slow motion out of the measure.
		int fps = Mathf.FloorToInt(1.0f / Time.unscaledDeltaTime);
		fpsQueue.Enqueue(fps);

		float averageFps = GetQueueAverage();

		if (fpsQueue.Count >= fpsQueueCount)
		{
			fpsQueue.Dequeue();

			if (averageFps <= decreaseBelow)
			{
				UpdateQuality(-1);
			}
			else if (averageFps >= increaseOver)
			{
				UpdateQuality(1);
			}
		}
	}

	private void UpdateQuality(int delta)
	{
		// _lastDelta starts at 0, so the first step also counts; once 10 direction changes are
		// counted, increases stop for good while decreases go on.
		if (delta != _lastDelta)
		{
			_flipFlops++;
		}
		_lastDelta = delta;

		// An increase needs 3 s since the last increase, and a decrease needs 1 s since the last
		// decrease.
		if (delta > 0 &&
			Time.timeSinceLevelLoad - _lastIncreaseAttempt > minimumTimeBetweenIncreaseAttempts &&
			_flipFlops < maxFlipFlops)
		{
			_lastIncreaseAttempt = Time.timeSinceLevelLoad;
			qualityLevel++;
			// Capped at maxFlipFlops, 10, the top SetQuality case; at either cap it returns
			// without reapplying settings.
			if (qualityLevel > maxFlipFlops)
			{
				qualityLevel = maxFlipFlops;
				return;
			}
		}
		else if (delta < 0 &&
			Time.timeSinceLevelLoad - _lastDecreaseAttempt > minimumTimeBetweenDecreaseAttempts)
		{
			_lastDecreaseAttempt = Time.timeSinceLevelLoad;
			qualityLevel--;
			if (qualityLevel < 0)
			{
				qualityLevel = 0;
				return;
			}
		}
		else
		{
			return;
		}

		SetQuality(qualityLevel);
	}

	private void SetQuality(int autoQualityLevel)
	{
		// Clearing drops samples from the old settings, so the next change waits for 30 new ones.
		fpsQueue.Clear();
		
		float scaleFactor = 1f;
		int unityQualityLevel = 5;

		switch (autoQualityLevel)
		{
			case 0:
			unityQualityLevel = 0;
			scaleFactor = 0.6f;
			break;
			case 1:
			unityQualityLevel = 0;
			scaleFactor = 0.65f;
			break;
			case 2:
			unityQualityLevel = 0;
			scaleFactor = 0.7f;
			break;
			case 3:
			unityQualityLevel = 1;
			scaleFactor = 0.7f;
			break;
			case 4:
			unityQualityLevel = 1;
			scaleFactor = 0.8f;
			break;
			case 5:
			unityQualityLevel = 2;
			scaleFactor = 0.8f;
			break;
			case 6:
			unityQualityLevel = 2;
			scaleFactor = 0.9f;
			break;
			case 7:
			unityQualityLevel = 2;
			break;
			case 8:
			unityQualityLevel = 3;
			break;
			case 9:
			unityQualityLevel = 4;
			break;
			case 10:
			unityQualityLevel = 5;
			break;
		}

		// Level 4 on a 2400x1080 base gives 1920x864.
		Screen.SetResolution(Mathf.FloorToInt(_startWidth * scaleFactor), Mathf.FloorToInt(_startHeight * scaleFactor), FullScreenMode.FullScreenWindow);
		QualitySettings.SetQualityLevel(unityQualityLevel);
	}

	private float GetQueueAverage()
	{
		return (float)fpsQueue.Average();
	}

	private const int fpsQueueCount = 30;
	private const int maxFlipFlops = 10;
	private const float decreaseBelow = 32f;
	private const float increaseOver = 38f;
	private const float minimumTimeBetweenIncreaseAttempts = 3f;
	private const float minimumTimeBetweenDecreaseAttempts = 1f;

	public static int qualityLevel;
	private static Queue<int> fpsQueue;
	private float _lastIncreaseAttempt;
	private float _lastDecreaseAttempt;
	private int _startWidth;
	private int _startHeight;
	private int _lastDelta;
	private int _flipFlops;
}
