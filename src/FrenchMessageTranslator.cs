/// <summary>
/// Provides French phrase rules for MessageTranslator. Every check is a substring test on the
/// stored message, and phrases containing "KATHY RAIN" also match with just "KATHY". The name check
/// is overridden to the accented "ÉRICA", so an unaccented name is not found. FinalMessage adds
/// punctuation in steps: 1 adds a comma after the name and a closing period, and 2 a period after
/// the intro plus the hyphen in DONNE-LUI. Step 3 adds a period after the request, and step 4 and
/// above, or any negative step, also adds a comma after RAIN.
/// </summary>
public class FrenchMessageTranslator : MessageTranslator
{
    public override bool IsGreetingCharles() { return MessageContains("BONJOUR CHARLES"); }
    public override bool IsGreetingGrandma() { return MessageContains("BONJOUR MME RAIN"); }
    public override bool IsGreetingJoseph() { return MessageContains("BONJOUR JOSEPH"); }
    public override bool IsGreetingFather() { return MessageContains("BONJOUR PÈRE"); }
    public override bool IsGreetingKathy() { return MessageContains("BONJOUR KATHY"); }
    public override bool IsGreetingBaby() { return MessageContains("BONJOUR BÉBÉ"); }
    public override bool IsGreetingFirstborn() { return MessageContains("BONJOUR AINÉ"); }

    protected override int EricaNameIndex() { return MessageIndexOf("ÉRICA"); }
    protected override int CharlesIntroIndex() { return MessageIndexOf("C'EST TON PÈRE", "C'EST CHARLES", "C'EST MOI CHARLES", "C'EST TON PÈRE"); }
    protected override int KathyRequestIndex() { return MessageIndexOf("APPELLE KATHY RAIN", "DONNE À KATHY RAIN CE QU'ELLE VEUT"); }
    public override bool HasAskedForVisit() { return MessageContains("RENDRE VISITE", "VOIR KATHY RAIN"); }

    public override string FinalMessage(int punctuationStep)
    {
        switch (punctuationStep)
        {
            case 0: return "BONJOUR ÉRICA C'EST TON PÈRE APELLE KATHY RAIN ET DONNE LUI CE QU'ELLE VEUT AU REVOIR";
            case 1: return "BONJOUR ÉRICA, C'EST TON PÈRE APELLE KATHY RAIN ET DONNE LUI CE QU'ELLE VEUT AU REVOIR.";
            case 2: return "BONJOUR ÉRICA, C'EST TON PÈRE. APELLE KATHY RAIN ET DONNE-LUI CE QU'ELLE VEUT AU REVOIR.";
            case 3: return "BONJOUR ÉRICA, C'EST TON PÈRE. APELLE KATHY RAIN ET DONNE-LUI CE QU'ELLE VEUT. AU REVOIR.";
            default: return "BONJOUR ÉRICA, C'EST TON PÈRE. APELLE KATHY RAIN, ET DONNE-LUI CE QU'ELLE VEUT. AU REVOIR.";
        }
    }
}
