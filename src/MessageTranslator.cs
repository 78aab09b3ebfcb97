/*
 * Base class for language-specific phrase rules. SetMessage stores the text that every check
 * searches, so it must be called before any of them.
 */
using UnityEngine;

public abstract class MessageTranslator
{
    private string message;

    public abstract bool IsGreetingCharles();
    public abstract bool IsGreetingGrandma();
    public abstract bool IsGreetingJoseph();
    public abstract bool IsGreetingFather();
    public abstract bool IsGreetingKathy();
    public abstract bool IsGreetingBaby();
    public abstract bool IsGreetingFirstborn();

    protected abstract int CharlesIntroIndex();
    protected abstract int KathyRequestIndex();
    public abstract bool HasAskedForVisit();
    public abstract string FinalMessage(int punctuationStep);





    public void SetMessage(string message)
    {
        this.message = message;
    }

    public bool HasEricaName()
    {
        return EricaNameIndex() > -1;
    }

    public bool HasCharlesIntro()
    {
        return CharlesIntroIndex() > -1;
    }

    public bool HasKathyRequest()
    {
        return KathyRequestIndex() > -1;
    }

    protected virtual int EricaNameIndex()
    {
        return MessageIndexOf("ERICA");
    }

    public bool IsSentenceInRightOrder()
    {
        // Missing phrases return -1. For example, a message lacking the name (-1) but with the
        // intro at 6 and the request at 20 still passes, while a missing intro always fails
        // because nothing is below -1.
        return EricaNameIndex() < CharlesIntroIndex() && CharlesIntroIndex() < KathyRequestIndex();
    }

    protected bool MessageContains(params string[] texts)
    {
        return MessageIndexOf(texts) > -1;
    }

    protected int MessageIndexOf(params string[] texts)
    {
        // The first phrase in argument order that is found wins, not the earliest position in the
        // message.
        foreach (string text in texts)
        {
            int indexOf = message.IndexOf(text);
            if (indexOf == -1 && text.Contains("KATHY RAIN"))
            {
                // For example, "GIVE KATHY RAIN A CALL" is also tried as "GIVE KATHY A CALL".
                indexOf = message.IndexOf(text.Replace("KATHY RAIN", "KATHY"));
            }
            if (indexOf > -1)
            {
                return indexOf;
            }
        }

        return -1;
    }
}
