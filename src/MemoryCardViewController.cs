/*
 * Displays one memory-game card and plays its flip and removal clips. Assigning model redraws the
 * card through PrepareView, and a null model hides it. Each flip or removal request takes a number
 * from mLocalEventManager. Its coroutine waits each frame until CanStart accepts that number and
 * releases the number only after its clip has finished, so requests pass through that queue
 * instead of starting at once. Clicks are forwarded to reciever.
 */
using System.Collections;
using UnityEngine;

public class MemoryCardViewController : MonoBehaviour
{
	public GameObject reciever;
	public Vector2 viewPosition;

	[Header("Sprites")]
	public UISprite cardSprite;
	public string cardFaceSpriteTemplate;
	public string cardBackSpriteName;

	[Header("Animations")]
	public Animation anim;
	public string showCardFaceAnimName;
	public string showCardBackAnimName;
	public string removeCardAnimName;

	[Header("Audio")]
	public AudioSource source;

	private MemoryGameCard _model;

	private LocalEventManager mLocalEventManager = new LocalEventManager();

	public MemoryGameCard model
	{
		get
		{
			return _model;
		}
		set
		{
			_model = value;
			
			// Every assignment, even of the same card, resets the position and sprite.
			PrepareView();
		}
	}
	
	public void PrepareView()
	{
		if(model == null)
		{
			// Hiding stops the flips, so their queue tickets are dropped with them.
			mLocalEventManager = new LocalEventManager();
			gameObject.SetActive(false);
			return;
		}
		
		gameObject.SetActive(true);

		// Undoes any offset left by earlier clips.
		cardSprite.cachedTransform.localPosition = Vector3.zero;

		if(model.isFaceDown)
		{
			SetBackSprite();
		}
		else
		{
			SetFaceSprite();
		}
	}

	public void ShowCardFace(float duration)
	{
		if(model == null)
		{
			return;
		}

		// The number is held until the coroutine releases it after the clip.
		int number = mLocalEventManager.SubscribeToEventQueue();
		StartCoroutine(OnShowingCardFace(duration, number));
	}

	private IEnumerator OnShowingCardFace(float duration, int number)
	{
		while(!mLocalEventManager.CanStart(number))
		{
			yield return null;
		}

		SoundManager.instance.Play(source);

		// The speed fits the clip to the requested duration. With duration 0.5 the speed is 2, so
		// a one-second clip plays in half a second.
		anim[showCardFaceAnimName].speed = 1f/duration;
		anim.Play(showCardFaceAnimName);

		while(anim.IsPlaying(showCardFaceAnimName))
		{
			yield return null;
		}

		mLocalEventManager.UnsubscribeFromEventQueue(number);
	}

	public void ShowCardBack(float duration)
	{
		if(model == null)
		{
			return;
		}

		int number = mLocalEventManager.SubscribeToEventQueue();
		StartCoroutine(OnShowingCardBack(duration, number));
	}

	private IEnumerator OnShowingCardBack(float duration, int number)
	{
		while(!mLocalEventManager.CanStart(number))
		{
			yield return null;
		}

		SoundManager.instance.Play(source);
		
		anim[showCardBackAnimName].speed = 1f/duration;
		anim.Play(showCardBackAnimName);

		while(anim.IsPlaying(showCardBackAnimName))
		{
			yield return null;
		}

		mLocalEventManager.UnsubscribeFromEventQueue(number);
	}

	public void OnCardRemove()
	{
		if(model == null)
		{
			return;
		}

		int number = mLocalEventManager.SubscribeToEventQueue();
		StartCoroutine(OnCardRemoving(number));
	}

	private IEnumerator OnCardRemoving(int eventNumber)
	{
		while(!mLocalEventManager.CanStart(eventNumber))
		{
			yield return null;
		}

		anim.Play(removeCardAnimName);
		
		while(anim.IsPlaying(removeCardAnimName))
		{
			yield return null;
		}
		
		// The card ends turned off. The sprite's world position is reset here, and PrepareView
		// later resets its local position.
		gameObject.SetActive(false);

		cardSprite.cachedTransform.position = Vector3.zero;

		mLocalEventManager.UnsubscribeFromEventQueue(eventNumber);
	}

	public void SetFaceSprite()
	{
		if(model == null)
		{
			return;
		}

		// The template is formatted with cardIndex, so a template such as "card_{0}" with index 3
		// gives "card_3".
		cardSprite.spriteName = string.Format(cardFaceSpriteTemplate, model.cardIndex);
	}

	public void SetBackSprite()
	{
		if(model == null)
		{
			return;
		}

		cardSprite.spriteName = cardBackSpriteName;
	}

	private void OnClick()
	{
		Debug.Log("CLICK");
		if(reciever != null)
		{
			// Passes this view so the receiver knows which card was clicked.
			reciever.SendMessage("OnCardSelected", this);
		}
	}
}
