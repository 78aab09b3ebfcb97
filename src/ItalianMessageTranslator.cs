/// <summary>
/// Italian matcher for the composed message: every greeting accepts either a SALVE or a CIAO
/// opening, tested as two separate MessageContains calls joined by ||, so either form alone is
/// enough, while the intro and request lookups pass alternative phrasings to MessageIndexOf.
/// </summary>
public class ItalianMessageTranslator : MessageTranslator
{
    public override bool IsGreetingCharles() => MessageContains("SALVE CHARLES") || MessageContains("CIAO CHARLES");
    public override bool IsGreetingGrandma() => MessageContains("SALVE SIGNORA RAIN") || MessageContains("CIAO SIGNORA RAIN");
    public override bool IsGreetingJoseph() => MessageContains("SALVE JOSEPH") || MessageContains("CIAO JOSEPH");
    public override bool IsGreetingFather() => MessageContains("SALVE PADRE") || MessageContains("CIAO PADRE");
    public override bool IsGreetingKathy() => MessageContains("SALVE KATHY") || MessageContains("CIAO KATHY");
    public override bool IsGreetingBaby() => MessageContains("SALVE BEBÈ") || MessageContains("CIAO BEBÈ");
    public override bool IsGreetingFirstborn() => MessageContains("SALVE BAMBINO") || MessageContains("CIAO BAMBINO");

    protected override int CharlesIntroIndex() => MessageIndexOf("SONO TUO PADRE", "SONO CHARLES", "SONO IO CHARLES", "SONO TUO PADRE");
    protected override int KathyRequestIndex() => MessageIndexOf("DI A KATHY RAIN QUELLO CHE VUOLE", "KATHY RAIN VUOLE SENTIRVI", "CHIAMA KATHY RAIN");

    public override bool HasAskedForVisit() => MessageContains("VISITA", "VEDI KATHY RAIN");

    /// <summary>
    /// Step 0 is unpunctuated and each later step adds marks (step 1 the comma after the greeting,
    /// step 2 the stop after PADRE, step 3 the stop after VUOLE); any value above 3 or below 0
    /// takes the default line, which also punctuates ERICA and the closing word.
    /// </summary>
    public override string FinalMessage(int punctuationStep) => punctuationStep switch
    {
        0 => "CIAO ERICA SONO TUO PADRE CHIAMA KATHY RAIN E DALLE QUELLO CHE VUOLE CIAO",
        1 => "CIAO, ERICA SONO TUO PADRE CHIAMA KATHY RAIN E DALLE QUELLO CHE VUOLE CIAO",
        2 => "CIAO, ERICA SONO TUO PADRE. CHIAMA KATHY RAIN E DALLE QUELLO CHE VUOLE CIAO",
        3 => "CIAO, ERICA SONO TUO PADRE. CHIAMA KATHY RAIN E DALLE QUELLO CHE VUOLE. CIAO",
        _ => "CIAO, ERICA. SONO TUO PADRE. CHIAMA KATHY RAIN E DALLE QUELLO CHE VUOLE. CIAO.",
    };
}
