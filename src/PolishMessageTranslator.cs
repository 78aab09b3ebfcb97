/// <summary>
/// Polish matcher for the composed message: greetings use a single WITAJ phrase each, the intro and
/// request lookups pass alternative phrasings to MessageIndexOf, and FinalMessage gives the target
/// sentence by punctuation step.
/// </summary>
public class PolishMessageTranslator : MessageTranslator
{
    public override bool IsGreetingCharles() => MessageContains("WITAJ CHARLES");
    public override bool IsGreetingGrandma() => MessageContains("WITAJ PANI RAIN");
    public override bool IsGreetingJoseph() => MessageContains("WITAJ JOSEPH");
    /// <summary>
    /// Returns false without consulting the message, so a father greeting is never recognised for
    /// this language.
    /// </summary>
    public override bool IsGreetingFather() => false;
    public override bool IsGreetingKathy() => MessageContains("WITAJ KATHY");
    public override bool IsGreetingBaby() => MessageContains("WITAJ MAŁA");
    public override bool IsGreetingFirstborn() => MessageContains("WITAJ PIERWORODNY");

    protected override int CharlesIntroIndex() => MessageIndexOf("TU OJCIEC", "TU CHARLES");
    protected override int KathyRequestIndex() => MessageIndexOf("ZADZWOŃ DO KATHY RAIN", "DAJ KATHY RAIN CZEGO CHCE", "POSŁUCHAJ KATHY RAIN");

    public override bool HasAskedForVisit() => MessageContains("SPOTKAĆ SIĘ");

    /// <summary>
    /// Steps 0 to 3 add punctuation progressively; any other step returns the fully punctuated
    /// default, which ends with CHCE. PA.
    /// </summary>
    public override string FinalMessage(int punctuationStep) => punctuationStep switch
    {
        0 => "WITAJ ERICA TU OJCIEC ZADZWON DO KATHY RAIN I DAJ JEJ TO CZEGO CHCE PA",
        1 => "WITAJ, ERICA TU OJCIEC ZADZWON DO KATHY RAIN I DAJ JEJ TO CZEGO CHCE PA",
        2 => "WITAJ, ERICA TU OJCIEC. ZADZWON DO KATHY RAIN I DAJ JEJ TO CZEGO CHCE PA",
        3 => "WITAJ, ERICA. TU OJCIEC. ZADZWON DO KATHY RAIN I DAJ JEJ TO, CZEGO CHCE PA",
        _ => "WITAJ, ERICA. TU OJCIEC. ZADZWON DO KATHY RAIN I DAJ JEJ TO, CZEGO CHCE. PA.",
    };
}
