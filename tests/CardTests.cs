/*
 * Checks MemoryCardViewController through its public fields and methods. The constructor wires a
 * card to a MessageRecorder receiver, a child sprite, an animation with Face, Back and Remove
 * clips, and an audio source with a 0.1 s clip. Each fact then sets the model or queues flips, and
 * inspects the sprite name, the playing clip, the sound, and whether the card is active after
 * simulated time. xUnit builds a fresh instance, and so a fresh card, for every fact.
 */
using UnityEngine;
using Xunit;

public class CardTests : GameTest
{
    private readonly MessageRecorder receiver;
    private readonly MemoryCardViewController card;

    public CardTests()
    {
        receiver = new GameObject("Receiver", typeof(MessageRecorder)).GetComponent<MessageRecorder>();
        card = Make<MemoryCardViewController>(c =>
        {
            c.reciever = receiver.gameObject;
            c.cardSprite = Child<UISprite>(c);
            // The card index fills the {0} slot, so a face-up card with index 3 shows "card_3".
            c.cardFaceSpriteTemplate = "card_{0}";
            c.cardBackSpriteName = "back";
            c.anim = Scene.Animate(c.gameObject, "Face", "Back", "Remove");
            c.showCardFaceAnimName = "Face";
            c.showCardBackAnimName = "Back";
            c.removeCardAnimName = "Remove";
            c.source = c.gameObject.AddComponent<AudioSource>();
            c.source.clip = new AudioClip { length = 0.1f };
        });
    }

    [Fact]
    public void SettingTheModelShowsTheCardsFaceOrBack()
    {
        card.model = new MemoryGameCard { isFaceDown = true, cardIndex = 3 };
        Assert.Equal("back", card.cardSprite.spriteName);

        card.model = new MemoryGameCard { isFaceDown = false, cardIndex = 3 };
        Assert.Equal("card_3", card.cardSprite.spriteName);

        // A null model hides the card by deactivating its GameObject rather than showing either
        // side.
        card.model = null;
        Assert.False(card.gameObject.activeSelf);
    }

    [Fact]
    public void FlipsAndRemovalPlayOneAfterAnotherInCallOrder()
    {
        card.model = new MemoryGameCard { isFaceDown = true };

        // The three calls queue instead of cutting each other off: Back is expected 0.25 s in,
        // Remove at 0.75 s and the card inactive by 1.25 s, which fits each number being how long
        // its step lasts before the next one starts.
        card.ShowCardFace(0.25f);
        card.ShowCardBack(0.5f);
        card.OnCardRemove();

        Assert.True(card.anim.IsPlaying("Face"));
        Assert.True(card.source.isPlaying);
        Play(0.25f);
        Assert.True(card.anim.IsPlaying("Back"));
        Play(0.5f);
        Assert.True(card.anim.IsPlaying("Remove"));
        Play(0.5f);
        Assert.False(card.gameObject.activeSelf);
    }

    [Fact]
    public void ACardHiddenInTheMiddleOfItsFlipsFlipsAgainOnceShown()
    {
        card.model = new MemoryGameCard();
        card.ShowCardFace(0.5f);
        card.ShowCardBack(0.5f);

        // After the model is cleared and set again in the middle of the queue, the fresh
        // ShowCardBack is expected to play at once instead of waiting out the earlier 0.5 s steps.
        card.model = null;
        card.model = new MemoryGameCard();
        card.ShowCardBack(0.5f);

        Assert.True(card.anim.IsPlaying("Back"));
    }

    [Fact]
    public void ACardIsNotHeardWhileSoundIsOff()
    {
        card.model = new MemoryGameCard();
        // soundEnabled lives on the shared SoundManager instance; with it off, the flip animation
        // still runs but the audio source stays silent.
        SoundManager.instance.soundEnabled = false;

        card.ShowCardFace(0.5f);

        Assert.True(card.anim.IsPlaying("Face"));
        Assert.False(card.source.isPlaying);
    }

    [Fact]
    public void AClickSendsTheCardToItsReceiver()
    {
        // The receiver records one entry, the clicked card itself.
        card.gameObject.SendMessage("OnClick");

        Assert.Equal(new object[] { card }, receiver.messages);
    }
}
