/*
 * Fades only the alpha of whichever Image, SpriteRenderer, Text or CanvasGroup is on the same
 * object. Awake caches the components, and Start or start() builds currentParam_. startTransition
 * sets isRunning_ at once or after the delay. Update then advances t_ by dir_ and eases alpha
 * until a leg ends, where TweenType decides whether the tween stops, loops or reverses.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TransitionAlpha : BaseTween
{
	public float from = 1f;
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

	private Image image_;
	private SpriteRenderer spRend_;
	private Text text_;
	private CanvasGroup canvasGroup_;
	private float t_;
	private Color temp_;
	private int dir_ = 1;
	private bool isRunning_;
	private TransitionParams currentParam_;

	/// <summary>
	/// The order of priority is Image, SpriteRenderer, Text, then CanvasGroup. For a CanvasGroup
	/// the getter reports black with its alpha, and the setter writes only the alpha.
	/// </summary>
	private Color target
	{
		get
		{
			if (image_)
				return image_.color;

			if (spRend_)
				return spRend_.color;

			if (text_)
				return text_.color;

			return new Color(0, 0, 0, canvasGroup_.alpha);
		}
		set
		{
			if (image_)
				image_.color = value;
			else if (spRend_)
				spRend_.color = value;
			else if (text_)
				text_.color = value;
			else
				canvasGroup_.alpha = value.a;
		}
	}

	// Use this for initialization
	void Awake()
	{
		image_ = GetComponent<Image>();
		text_ = GetComponent<Text>();
		spRend_ = GetComponent<SpriteRenderer>();
		canvasGroup_ = GetComponent<CanvasGroup>();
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

		// Reading target first keeps the existing RGB, so only the alpha changes.
		temp_ = target;
		temp_.a = Easing.changeValue(from, to, t_, currentParam_.duration, currentParam_.easing);
		target = temp_;

		// At the end of a leg the alpha is snapped to the exact endpoint, because t_ usually
		// overshoots by part of a frame.
		if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
		{
			temp_ = target;
			temp_.a = (dir_ == 1) ? to : from;
			target = temp_;

			switch (type)
			{
				case TweenType.Once:
				isRunning_ = false;
				completeAction.Invoke();
				// Listeners are removed after they fire, so a later play starts with no completion
				// handlers.
				completeAction.RemoveAllListeners();
				break;
				// Loop jumps back to the start value and restarts time at the start of its leg.
				// With useDelayInLoop, each cycle waits for the delay again.
				case TweenType.Loop:	t_ = (dir_ == 1) ? 0 : currentParam_.duration; temp_ = target;
				temp_.a = (dir_ == 1) ? from : to; target = temp_;
				completeAction.Invoke();
				if (useDelayInLoop)
				{
					isRunning_ = false; startTransition();
				}
				break;
				// PingPong reverses direction, turning back at currentParam_.duration.
				case TweenType.PingPong:	t_ = (dir_ == 1) ? currentParam_.duration : 0; dir_ *= -1;
				completeAction.Invoke();
				if (useDelayInLoop)
				{
					isRunning_ = false; startTransition();
				}
				break;
			}

			// With oneTime the component destroys itself at the first leg end of any type, so Loop
			// and PingPong stop after one cycle.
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
		// A delay of zero or less is clamped to 0, and the tween runs from the next Update.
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
		// An index of -1 or one past the end of the array builds the params from the inspector
		// fields instead.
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

	public void resetAlphaToBegin()
	{
		temp_ = target;
		temp_.a = from;
		target = temp_;
	}

	public void resetAlphaToEnd()
	{
		temp_ = target;
		temp_.a = to;
		target = temp_;
	}
}
