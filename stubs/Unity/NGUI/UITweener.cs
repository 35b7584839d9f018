// Stand-in for NGUI's UITweener: moves a value from 0 to 1 over duration (after delay) with the frame time, forward or back, and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	// The tween whose onFinished delegates are running.
	public static UITweener current;

	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted = false;
	float mStartTime = 0f;
	int mLastFrame = -1;
	float mDuration = 0f;
	float mAmountPerDelta = 1000f;
	float mFactor = 0f;

	// Change of the factor per second; negative while playing in reverse.
	public float amountPerDelta
	{
		get
		{
			if (duration == 0f)
				return mAmountPerDelta < 0f ? -1000f : 1000f;
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = System.Math.Abs(1f / duration) * (mAmountPerDelta < 0f ? -1f : 1f);
			}
			return mAmountPerDelta;
		}
	}

	// Where the tween is, 0 (from) to 1 (to).
	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Clamp01(value); }
	}

	static float Clamp01(float v)
	{
		return v < 0f ? 0f : (v > 1f ? 1f : v);
	}

	protected virtual void Start()
	{
		Update();
	}

	// A stopped tween waits for its delay again when next played.
	protected virtual void OnDisable()
	{
		mStarted = false;
	}

	protected virtual void Update()
	{
		float delta;
		if (!mStarted)
		{
			// Starting: the delay counts from now, and no time has passed yet.
			mStarted = true;
			mStartTime = Time.time + delay;
			mLastFrame = Time.frameCount;
			delta = 0f;
		}
		else
		{
			// One step a frame, however often Update is called in it.
			if (mLastFrame == Time.frameCount)
				return;
			mLastFrame = Time.frameCount;
			delta = Time.deltaTime;
		}

		if (Time.time < mStartTime)
			return;
		// On the frame the delay ends, only the time past the delay counts.
		if (delta > Time.time - mStartTime)
			delta = Time.time - mStartTime;

		float step = amountPerDelta;
		mFactor += (duration == 0f) ? (step < 0f ? -1f : 1f) : step * delta;

		if (style == Style.Loop)
		{
			if (mFactor > 1f)
				mFactor -= (float)System.Math.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= (float)System.Math.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}

		// A single play ends when the factor reaches the far end (within float rounding).
		if (style == Style.Once && (duration == 0f || (step > 0f && mFactor >= 1f - 1e-5f) || (step < 0f && mFactor <= 1e-5f)))
		{
			mFactor = step > 0f ? 1f : 0f;
			Sample(mFactor, true);
			enabled = false;

			if (current != this)
			{
				UITweener before = current;
				current = this;
				try
				{
					// The delegates present now run; one set or added by them runs at the next finish.
					EventDelegate.Execute(new List<EventDelegate>(onFinished));
				}
				finally
				{
					current = before;
				}
			}
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	// Applies the value at the given factor (0 = from, 1 = to).
	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Clamp01(factor), isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void Play(bool forward)
	{
		mAmountPerDelta = System.Math.Abs(amountPerDelta);
		if (!forward)
			mAmountPerDelta = -mAmountPerDelta;
		if (!enabled)
		{
			enabled = true;
			mStarted = false;
		}
		Update();
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	// Back to the start of the current direction (from when forward, to when reversed); the delay applies again.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = (amountPerDelta < 0f) ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void SetOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Set(onFinished, del);
	}

	public void SetOnFinished(EventDelegate del)
	{
		EventDelegate.Set(onFinished, del);
	}

	// Adds one more delegate; adding the same callback again makes it run twice.
	public void AddOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Add(onFinished, del);
	}

	public void AddOnFinished(EventDelegate del)
	{
		EventDelegate.Add(onFinished, del);
	}

	public void RemoveOnFinished(EventDelegate del)
	{
		EventDelegate.Remove(onFinished, del);
	}
}
