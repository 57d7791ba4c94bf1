/*
 * Slides a RectTransform's anchoredPosition between two points using the shared Easing curves.
 * start() picks a TransitionParams entry or the inspector values, and startTransition arms the
 * tween at once or after the delay. Update advances t_ and writes the eased position until a leg
 * ends, where TweenType chooses stop, restart or reversal. MapScreen plays these by index through
 * playForward.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The attribute makes Unity add a RectTransform, so the lookup in Awake always finds one.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class TransitionMove : BaseTween
{
	public Vector2 from;
	public Vector2 to;
	public float duration = 1f;
	public float delay;
	public bool runOnStart = true;
	public bool oneTime = true;
	public TweenType type;
	public EaseType easing;
	public UnityEvent completeAction;
	public TransitionParams[] transitionParams;

	private RectTransform rectTransform_;
	private float t_;
    
	private bool isRunning_;
	private TransitionParams currentParam_;
	private int dir_ = 1;
	
	// Use this for initialization
	void Awake()
	{
		rectTransform_ = GetComponent<RectTransform>();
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

		rectTransform_.anchoredPosition = Easing.changeVector2(from, to, t_, currentParam_.duration, currentParam_.easing);

		if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
		{
			rectTransform_.anchoredPosition = (dir_ == 1) ? to : from;
			switch (type)
			{
				case TweenType.Once:
				isRunning_ = false;
					// Exceptions from completion listeners are swallowed here, so the listeners
					// are still removed and the Once leg still finishes. Loop and PingPong invoke
					// their listeners without this guard.
					try
					{
						completeAction.Invoke();
					}
					catch (System.Exception)
					{
					}
					completeAction.RemoveAllListeners();
				break;
				case TweenType.Loop:	t_ = (dir_ == 1) ? 0 : currentParam_.duration;
                    rectTransform_.anchoredPosition = (dir_ == 1) ? from : to;
				completeAction.Invoke();
				break;
				// PingPong turns back at the playing params' duration.
				case TweenType.PingPong:	t_ = (dir_ == 1) ? currentParam_.duration : 0; dir_ *= -1;
				completeAction.Invoke();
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

		// Forward play runs t_ from 0 up to the duration; reverse play runs it from the duration
		// down to 0 with dir_ = -1.
		t_ = forward ? 0 : currentParam_.duration;
		dir_ = forward ? 1 : -1;

		startTransition();
	}

	public void resetPositionToBegin()
	{
		// The position changes at once; a running tween overwrites it on its next frame.
		rectTransform_.anchoredPosition = from;
	}
	public void resetPositionToEnd()
	{
		rectTransform_.anchoredPosition = to;
	}
}
