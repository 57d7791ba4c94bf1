/*
 * Rotates the object about its Z axis from the angle from to the angle to, in degrees, eased over
 * time. The params are chosen in Start or start(), and startTransition arms the tween at once or
 * after the delay. Update advances t_ until a leg ends, and TweenType decides what follows.
 * useDelayInLoop makes each Loop or PingPong cycle wait for the delay again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TransitionRotate : BaseTween
{
	public float from;
	public float to;
	public float duration = 1;
	public float delay;
	public bool runOnStart = true;
	public bool useDelayInLoop;
	public bool oneTime = true;
	public TweenType type;
	public EaseType easing;
	public UnityEvent completeAction;
	public TransitionParams[] transitionParams;

	private Transform transform_;
	private float t_;
	private int dir_ = 1;
	private bool isRunning_;
	private TransitionParams currentParam_;

	// Use this for initialization
	void Awake()
	{
		transform_ = transform;
	}

	void Start()
	{
		if (runOnStart)
		{
			currentParam_ = new TransitionParams();
			currentParam_.duration = duration;
			currentParam_.delay = delay;
			currentParam_.easing = easing;

			startTransition();
		}
	}

	void Update()
	{
		if (!isRunning_)
			return;
		
		t_ += Time.deltaTime * dir_;

		// Writing the euler angles as angle * Vector3.forward sets the X and Y rotation to 0 on
		// every frame. For example, from 0 to 90 with Linear gives (0, 0, 45) at the halfway
		// point.
		transform_.eulerAngles = Easing.changeValue(from, to, t_, currentParam_.duration, currentParam_.easing) * Vector3.forward;

		if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
		{
			transform_.eulerAngles = (dir_ == 1) ? Vector3.forward * to : Vector3.forward * from;

			switch (type)
			{
				case TweenType.Once:
				isRunning_ = false;
				completeAction.Invoke();
				completeAction.RemoveAllListeners();
				break;
				case TweenType.Loop:	t_ = (dir_ == 1) ? 0 : currentParam_.duration;
				transform_.eulerAngles = (dir_ == 1) ? Vector3.forward * from : Vector3.forward * to;
				completeAction.Invoke();
				if (useDelayInLoop)
				{
					// Stopping before startTransition makes the next cycle wait for the delay
					// again; with a delay of zero it restarts at once.
					isRunning_ = false; startTransition();
				}
				break;
				// The reversal time comes from the active TransitionParams.
				case TweenType.PingPong:	t_ = (dir_ == 1) ? currentParam_.duration : 0; dir_ *= -1;
				completeAction.Invoke();
				if (useDelayInLoop)
				{
					isRunning_ = false; startTransition();
				}
				break;
			}

			if (oneTime)
				Destroy(this);
		}
	}

	private void delayStart()
	{
		isRunning_ = true;
	}
	
	private void startTransition()
	{
		if (currentParam_.delay <= 0)
		{
			currentParam_.delay = 0;
			isRunning_ = true;
		}
		else
			Invoke("delayStart", currentParam_.delay);
	}

	public void playForward()
	{
		start(true);
	}

	public void playReverse()
	{
		start(false);
	}

	public void start(bool forward = true, int trIndex = -1)
	{
		if (trIndex == -1 || trIndex >= transitionParams.Length)
		{
			currentParam_ = new TransitionParams();
			currentParam_.duration = duration;
			currentParam_.delay = delay;
			currentParam_.easing = easing;
		}
		else
			currentParam_ = transitionParams[trIndex];

		t_ = forward ? 0 : currentParam_.duration;
		dir_ = forward ? 1 : -1;

		startTransition();
	}

    /// <summary>
    /// These set the rotation at once to the start or end angle, and they also set X and Y to 0.
    /// </summary>
    public void resetAlphaToBegin()
    {
        transform_.eulerAngles = Vector3.forward * from;
    }
    public void resetAlphaToEnd()
    {
        transform_.eulerAngles = Vector3.forward * to;
    }
}
