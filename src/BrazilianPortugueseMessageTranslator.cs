/// <summary>
/// Brazilian Portuguese matcher for the composed message: each greeting and the visit check look
/// for fixed uppercase phrases through the base MessageContains, the two index overrides pass
/// alternative phrasings to MessageIndexOf, and FinalMessage supplies the target sentence at rising
/// punctuation levels.
/// </summary>
public class BrazilianPortugueseMessageTranslator : MessageTranslator
{
    public override bool IsGreetingCharles() => MessageContains("OLÁ CHARLES");
    public override bool IsGreetingGrandma() => MessageContains("OLÁ SENHORA RAIN");
    public override bool IsGreetingJoseph() => MessageContains("OLÁ JOSEPH");
    public override bool IsGreetingFather() => MessageContains("OLÁ PAI");
    public override bool IsGreetingKathy() => MessageContains("OLÁ KATHY");
    public override bool IsGreetingBaby() => MessageContains("OLÁ BEBÊ");
    public override bool IsGreetingFirstborn() => MessageContains("OLÁ MENINO");

    protected override int CharlesIntroIndex() => MessageIndexOf("É O PAI", "É O CHARLES", "SOU EU CHARLES", "SOU EU SEU PAI");
    protected override int KathyRequestIndex() => MessageIndexOf("LIGUE PARA KATHY RAIN", "DÊ A KATHY RAIN O QUE ELA QUER", "KATHY RAIN LIGUE", "ESCUTE KATHY RAIN");

    public override bool HasAskedForVisit() => MessageContains("VISITA", "VER KATHY RAIN");

    /// <summary>
    /// Steps 0 to 3 add punctuation one piece at a time; any other value, such as -1 or 5, falls to
    /// the default, fully punctuated line.
    /// </summary>
    public override string FinalMessage(int punctuationStep) => punctuationStep switch
    {
        0 => "OLÁ ERICA SOU EU SEU PAI LIGUE PARA KATHY RAIN E DÊ O QUE ELA QUER TCHAU",
        1 => "OLÁ ERICA, SOU EU SEU PAI LIGUE PARA KATHY RAIN E DÊ O QUE ELA QUER TCHAU.",
        2 => "OLÁ ERICA, SOU EU SEU PAI. LIGUE PARA KATHY RAIN E DÊ O QUE ELA QUER TCHAU.",
        3 => "OLÁ ERICA, SOU EU SEU PAI. LIGUE PARA KATHY RAIN E DÊ O QUE ELA QUER. TCHAU.",
        _ => "OLÁ, ERICA, SOU EU, SEU PAI. LIGUE PARA KATHY RAIN, E DÊ O QUE ELA QUER. TCHAU.",
    };
}
