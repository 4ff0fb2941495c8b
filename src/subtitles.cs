/*
 * Plays a fixed, timed sequence of subtitle lines on the Text component of the same object,
 * starting as soon as the object starts. Start caches the Text and launches a single coroutine.
 * The coroutine alternates between writing a line, waiting roughly as long as it should stay
 * readable, clearing the text and waiting a short gap. All timing is hard-coded in seconds of
 * scaled game time, so each line's moment depends on the sum of the waits before it. When the last
 * wait ends, the text is left empty and the coroutine finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class subtitles : MonoBehaviour
{
    /// <summary>
    /// Cached in Start, and every write in Sub goes through it, so the object needs a Text
    /// component or the first write throws a null reference.
    /// </summary>
    private Text text;
    // Start is called before the first frame update
    void Start()
    {
        text = gameObject.GetComponent<Text>();
        // The coroutine belongs to this MonoBehaviour, so deactivating the object stops the
        // sequence partway. It does not restart when the object is activated again, since Start
        // runs only once.
        StartCoroutine(Sub());
    }

    /// <summary>
    /// Each yield hands control back to Unity until the wait elapses, so the sequence spreads over
    /// many frames without blocking. It only writes text and never reads any state back.
    /// </summary>
    IEnumerator Sub()
    {
        // Worked timing: the first line appears at 3 s and is cleared at 3 + 2.8 = 5.8 s. The next
        // line appears after the 0.8 s gap, at 6.6 s. Each later line adds its own display wait
        // and gap the same way.
        yield return new WaitForSeconds(3f);
        text.text = "Benjamin Smith : Oh.. its about time you woke up";
        yield return new WaitForSeconds(2.8f);
        // Assigning string.Empty between lines blanks the label, so consecutive lines read as
        // separate captions.
        text.text = string.Empty;
        yield return new WaitForSeconds(0.8f);
        text.text = "Benjamin Smith : You're probably wondering who i am, and what you're doing here";
        yield return new WaitForSeconds(3.5f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.3f);
        text.text = "Benjamin Smith : Well, first things first.";
        yield return new WaitForSeconds(2.2f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.2f);
        text.text = "Benjamin Smith : Im God.";
        yield return new WaitForSeconds(1f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.8f);
        text.text = "Benjamin Smith : Yes that's right...";
        yield return new WaitForSeconds(1.5f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.4f);
        text.text = "Benjamin Smith : Dont be too surprised.";
        yield return new WaitForSeconds(2f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.4f);
        text.text = "Benjamin Smith : Before i became God, i was called Dr. Benjamin Smith.";
        yield return new WaitForSeconds(6.5f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.4f);
        text.text = "Benjamin Smith : You might be confused but let me explain.";
        yield return new WaitForSeconds(2.5f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.2f);
        text.text = "Benjamin Smith : There are two types of humans in this world.";
        yield return new WaitForSeconds(2.5f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.2f);
        text.text = "Benjamin Smith : One - the humans who do good, the humans who care about others and their environment";
        yield return new WaitForSeconds(4f);
        // No clear comes before this line, so the text switches straight from the previous caption
        // with no blank pause.
        text.text = "Benjamin Smith : And two - the horrible filthy disgusting humans, the ones that put humanity to shame.";
        yield return new WaitForSeconds(7f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.2f);
        text.text = "Benjamin Smith : And then there's me.";
        yield return new WaitForSeconds(1f);
        text.text = string.Empty;
        yield return new WaitForSeconds(1.7f);
        text.text = "Benjamin Smith : Not too long ago i was a shitty man, doing all the kind of shitty thing you can imagine.";
        yield return new WaitForSeconds(7.2f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.2f);
        text.text = "Benjamin Smith : But afterwards, an opportunity came to me...";
        yield return new WaitForSeconds(4f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        text.text = "Benjamin Smith : An opportunity to be forgiven for everything i've done...";
        yield return new WaitForSeconds(4.2f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.2f);
        text.text = "Benjamin Smith : All i had to do is to take God's job and handle all the sinners.";
        yield return new WaitForSeconds(3.5f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.1f);
        text.text = "Benjamin Smith : Now... What does God want with a filthy man like you?";
        yield return new WaitForSeconds(4.8f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.8f);
        text.text = "Benjamin Smith : Any guesses? Hmm?.. Well lets just say that im sick and tired of     your bullshit";
        yield return new WaitForSeconds(7.8f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.2f);
        text.text = "Benjamin Smith : You know exactly what you've done and why you're here.";
        yield return new WaitForSeconds(3.8f);
        text.text = string.Empty;
        yield return new WaitForSeconds(1f);
        text.text = "Benjamin Smith : But pretending to be a fool it won't work with God...";
        yield return new WaitForSeconds(3.5f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.2f);
        text.text = "Benjamin Smith : Those who shit on God and God's rules.. They don't deserve to live. ";
        yield return new WaitForSeconds(6.4f);
        text.text = string.Empty;
        yield return new WaitForSeconds(2f);
        text.text = "Benjamin Smith : Or maybe... you truly are just a fool";
        yield return new WaitForSeconds(2.8f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.8f);
        text.text = "Benjamin Smith : Well i wont be surprised if you are.";
        yield return new WaitForSeconds(2.5f);
        // This line and the next follow the previous caption directly, with no blank gap between
        // them.
        text.text = "Benjamin Smith : You're here because you are considered a sinner.";
        yield return new WaitForSeconds(4f);
        text.text = "Benjamin Smith : Now.. you might be wondering why i haven't killed you.";
        yield return new WaitForSeconds(3.4f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.1f);
        text.text = "Benjamin Smith : Yet..";
        yield return new WaitForSeconds(1f);
        text.text = "Benjamin Smith : its simply because i had the opportunity to be forgiven and now you have the same opportunity, yada yada yada...";
        yield return new WaitForSeconds(7.8f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.1f);
        text.text = "Benjamin Smith : All you have to do is prove to me that.. your life is worth living";
        yield return new WaitForSeconds(3f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.2f);
        // The spoken time limit is display text only; nothing in this component starts or tracks a
        // timer.
        text.text = "Benjamin Smith : You have 30 min to solve my test!";
        yield return new WaitForSeconds(2f);
        text.text = string.Empty;
        yield return new WaitForSeconds(1f);
        text.text = "Benjamin Smith : Now.. if you succeed mm-hmm, You will prove to me that you are not actually dumb and that you've learn from the past";
        yield return new WaitForSeconds(8.5f);
        text.text = "Benjamin Smith : To not repeat your mistakes EVER AGAIN.";
        yield return new WaitForSeconds(4f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.8f);
        text.text = "Benjamin Smith : But if you fail you'll be sent to purgatory with the other sinners Ha-ha-ha.";
        yield return new WaitForSeconds(4.8f);
        // Another run of back-to-back captions: the previous line, this one and the next replace
        // one another without a blank pause.
        text.text = "Benjamin Smith : For eternity! Ohh.. Your test is right behind that door, The code is..";
        yield return new WaitForSeconds(5.8f);
        text.text = "Benjamin Smith : Huh.. Actually.. How about you figure it out yourself?";
        yield return new WaitForSeconds(4f);
        text.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        text.text = "Benjamin Smith : See this is a practice round, Before you real test";
        yield return new WaitForSeconds(3.2f);
        text.text = string.Empty;
        yield return new WaitForSeconds(1.2f);
        text.text = "Benjamin Smith : You're welcome.";
        yield return new WaitForSeconds(1.5f);
        // The final clear leaves the label empty and the coroutine ends; nothing schedules it
        // again.
        text.text = string.Empty;
    }
}
