/// <summary>
/// Provides English phrase rules for MessageTranslator. Greeting checks are plain substring tests
/// on the stored message. The intro and request checks return the position of the first listed
/// phrase found, and phrases containing "KATHY RAIN" also match with just "KATHY". The name check
/// uses the base default "ERICA". FinalMessage adds punctuation in steps: 1 adds a comma after the
/// name and a closing period, 2 a period after the intro, and 3 a period after the request. Step 4
/// and above, or any negative step, also adds a comma after RAIN.
/// </summary>
public class EnglishMessageTranslator : MessageTranslator
{
    public override bool IsGreetingCharles() { return MessageContains("HELLO CHARLES"); }
    public override bool IsGreetingGrandma() { return MessageContains("HELLO MRS RAIN"); }
    public override bool IsGreetingJoseph() { return MessageContains("HELLO JOSEPH"); }
    public override bool IsGreetingFather() { return MessageContains("HELLO FATHER"); }
    public override bool IsGreetingKathy() { return MessageContains("HELLO KATHY"); }
    public override bool IsGreetingBaby() { return MessageContains("HELLO BABY"); }
    public override bool IsGreetingFirstborn() { return MessageContains("HELLO FIRSTBORN"); }

    protected override int CharlesIntroIndex() { return MessageIndexOf("IT'S YOUR FATHER", "IT'S FATHER", "IT'S CHARLES", "IT'S ME CHARLES"); }
    protected override int KathyRequestIndex() { return MessageIndexOf("CALL KATHY", "GIVE KATHY RAIN WHAT SHE WANTS", "KATHY RAIN WANTS TO CALL", "GIVE KATHY RAIN A CALL", "LISTEN TO KATHY RAIN"); }
    public override bool HasAskedForVisit() { return MessageContains("VISIT", "SEE KATHY RAIN"); }

    public override string FinalMessage(int punctuationStep)
    {
        switch (punctuationStep)
        {
            case 0: return "HELLO ERICA IT'S YOUR FATHER CALL KATHY RAIN AND GIVE HER WHAT SHE WANTS BYE";
            case 1: return "HELLO ERICA, IT'S YOUR FATHER CALL KATHY RAIN AND GIVE HER WHAT SHE WANTS BYE.";
            case 2: return "HELLO ERICA, IT'S YOUR FATHER. CALL KATHY RAIN AND GIVE HER WHAT SHE WANTS BYE.";
            case 3: return "HELLO ERICA, IT'S YOUR FATHER. CALL KATHY RAIN AND GIVE HER WHAT SHE WANTS. BYE.";
            default: return "HELLO ERICA, IT'S YOUR FATHER. CALL KATHY RAIN, AND GIVE HER WHAT SHE WANTS. BYE.";
        }
    }
}
