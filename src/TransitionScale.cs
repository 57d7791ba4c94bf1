/*
 * Eases the local scale of the object's RectTransform from one Vector3 to another, each axis on
 * its own through Easing.changeVector3. Start or start() chooses the params, and startTransition
 * arms the tween at once or after the delay. Update advances t_ by dir_ and writes the scale until
 * a leg ends, where TweenType stops, loops or reverses the tween.
 */
using UnityEngine;
using UnityEngine.Events;

public class TransitionScale : BaseTween
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	public float delay;
	public bool runOnStart = true;
	public bool oneTime = true;
	public TweenType type;
	public EaseType easing;
	public UnityEvent completeAction;
	public TransitionParams[] transitionParams;

	private RectTransform transform_;
	private float t_;
	private bool isRunning_;
	private TransitionParams currentParam_;
	private int dir_ = 1;

	// Use this for initialization
	void Awake()
	{
		transform_ = transform.GetComponent<RectTransform>();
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

		// Each axis eases separately. From (1,1,1) to (2,2,2) with Linear, the halfway point gives
		// (1.5,1.5,1.5).
		transform_.localScale = Easing.changeVector3(from, to, t_, currentParam_.duration, currentParam_.easing);

		if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
		{
			// The endpoint is written exactly, so the overshoot of the last frame does not leave
			// the scale past to.
			transform_.localScale = (dir_ == 1) ? to : from;
			switch (type)
			{
				case TweenType.Once:
				isRunning_ = false;
				completeAction.Invoke();
				completeAction.RemoveAllListeners();
				break;
				case TweenType.Loop:	t_ = (dir_ == 1) ? 0 : currentParam_.duration; transform_.localScale = (dir_ == 1) ? from : to;
	            completeAction.Invoke();
				break;
				// PingPong reverses at the active params' duration.
				case TweenType.PingPong:	t_ = (dir_ == 1) ? currentParam_.duration : 0; dir_ *= -1;
	            completeAction.Invoke();
				break;
			}

			// With oneTime the component is destroyed at the first leg end, which ends any Loop or
			// PingPong.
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
	/// Sets localScale straight to from; a running tween rewrites it on the next frame.
	/// </summary>
	public void resetPositionToBegin()
	{
		transform_.localScale = from;
	}
	public void resetPositionToEnd()
	{
		transform_.localScale = to;
	}
}
