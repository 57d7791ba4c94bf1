/*
 * Tweens all four colour channels of an Image, SpriteRenderer or Text from from to to. Start or
 * start() picks the params, and startTransition sets isRunning_ at once or after the delay. Update
 * advances t_ by dir_ until a leg ends, and TweenType then decides what follows. Unlike the alpha
 * tween it also writes RGB, and it has neither playForward/playReverse wrappers nor a loop delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TransitionColor : BaseTween
{
	public Color from = Color.white;
	public Color to = Color.white;
	public float duration = 1;
	public float delay;
	public bool runOnStart = true;
	public bool oneTime = true;
	public TweenType type;
	public EaseType easing;
	public UnityEvent completeAction;
	public TransitionParams[] transitionParams;

	private Image image_;
	private SpriteRenderer spRend_;
	private Text text_;
	private float t_;
	private Color temp_;
	private int dir_ = 1;
	private bool isRunning_;
	private TransitionParams currentParam_;

	/// <summary>
	/// Image wins over SpriteRenderer, which wins over Text; both the getter and the setter use
	/// text_ when the other two are absent.
	/// </summary>
	private Color target
	{
		get
		{
			if (image_)
				return image_.color;

			if (spRend_)
				return spRend_.color;
			
			return text_.color;
		}
		set
		{
			if (image_)
				image_.color = value;
			else if (spRend_)
				spRend_.color = value;
			else
				text_.color = value;
		}
	}
	
	// Use this for initialization
	void Awake()
	{
		image_ = GetComponent<Image>();
		spRend_ = GetComponent<SpriteRenderer>();
		text_ = GetComponent<Text>();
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

		// Each channel is eased separately with the same time and curve. With Linear, halfway from
		// white to black, every channel reads 0.5.
		temp_.r = Easing.changeValue(from.r, to.r, t_, currentParam_.duration, currentParam_.easing);
		temp_.g = Easing.changeValue(from.g, to.g, t_, currentParam_.duration, currentParam_.easing);
		temp_.b = Easing.changeValue(from.b, to.b, t_, currentParam_.duration, currentParam_.easing);
		temp_.a = Easing.changeValue(from.a, to.a, t_, currentParam_.duration, currentParam_.easing);
		target = temp_;

		if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
		{
			// The colour is snapped to the exact endpoint to absorb the overshoot of the last
			// frame.
			target = (dir_ == 1) ? to : from;

			switch (type)
			{
				case TweenType.Once:
				isRunning_ = false;
				completeAction.Invoke();
				completeAction.RemoveAllListeners();
				break;
				// Loop jumps back to the start colour and the start of its leg. There is no
				// useDelayInLoop here, so the next cycle has no delay.
				case TweenType.Loop:	t_ = (dir_ == 1) ? 0 : currentParam_.duration; target = (dir_ == 1) ? from : to;
				completeAction.Invoke();
				break;
				// The reset uses currentParam_.duration, the playing entry's duration.
				case TweenType.PingPong:	t_ = (dir_ == 1) ? currentParam_.duration : 0; dir_ *= -1;
				completeAction.Invoke();
				break;
			}

			// oneTime destroys the component at the first leg end, whatever the type.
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

		// Reverse play starts t_ at the duration and counts down to 0.
		t_ = forward ? 0 : currentParam_.duration;
		dir_ = forward ? 1 : -1;

		startTransition();
	}

    public void resetColorToBegining()
    {
        // The colour is set directly without stopping a running tween, which overwrites it on its
        // next Update.
        this.target = this.from;
    }

    public void resetColorToEnd()
    {
        this.target = this.to;
    }
}
