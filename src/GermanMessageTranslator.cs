/// <summary>
/// Provides German phrase rules for MessageTranslator. Greeting and visit checks are substring
/// tests, and IsGreetingFather is always false. The intro and request checks return the position of
/// the first listed phrase found, and a phrase with "KATHY RAIN" also matches with just "KATHY".
/// For example, "RUF KATHY AN" counts as a request. The name check uses the base default "ERICA".
/// FinalMessage adds punctuation in steps: 1 adds a comma after the name and a closing period, 2 a
/// period after the intro, and 3 a period before BIS DANN. Step 4 and above, or any negative step,
/// also adds a comma after AN.
/// </summary>
public class GermanMessageTranslator : MessageTranslator
{
    public override bool IsGreetingCharles() { return MessageContains("HALLO CHARLES"); }
    public override bool IsGreetingGrandma() { return MessageContains("HALLO MRS RAIN"); }
    public override bool IsGreetingJoseph() { return MessageContains("HALLO JOSEPH"); }
    public override bool IsGreetingFather() { return false; }
    public override bool IsGreetingKathy() { return MessageContains("HALLO KATHY"); }
    public override bool IsGreetingBaby() { return MessageContains("HALLO BABY"); }
    public override bool IsGreetingFirstborn() { return MessageContains("HALLO ERSTES KIND"); }

    protected override int CharlesIntroIndex() { return MessageIndexOf("ICH BIN'S DAD", "ICH BIN'S CHARLES", "HIER IST CHARLES", "HIER IST DAD"); }
    protected override int KathyRequestIndex() { return MessageIndexOf("RUF KATHY RAIN AN", "SAG KATHY RAIN WAS SIE WISSEN WILL", "KATHY RAIN WILL WISSEN", "HÖR KATHY RAIN ZU"); }
    public override bool HasAskedForVisit() { return MessageContains("VORBEIKOMMEN", "KATHY RAIN SEHEN", "BESUCHEN", "KATHY RAIN ZU GESICHT BEKOMMEN"); }

    public override string FinalMessage(int punctuationStep)
    {
        switch (punctuationStep)
        {
            case 0: return "HALLO ERICA ICH BIN'S DAD RUF KATHY RAIN AN UND SAG IHR WAS SIE WISSEN WILL BIS DANN";
            case 1: return "HALLO ERICA, ICH BIN'S DAD RUF KATHY RAIN AN UND SAG IHR WAS SIE WISSEN WILL BIS DANN.";
            case 2: return "HALLO ERICA, ICH BIN'S DAD. RUF KATHY RAIN AN UND SAG IHR WAS SIE WISSEN WILL BIS DANN.";
            case 3: return "HALLO ERICA, ICH BIN'S DAD. RUF KATHY RAIN AN UND SAG IHR WAS SIE WISSEN WILL. BIS DANN.";
            default: return "HALLO ERICA, ICH BIN'S DAD. RUF KATHY RAIN AN, UND SAG IHR WAS SIE WISSEN WILL. BIS DANN.";
        }
    }
}
