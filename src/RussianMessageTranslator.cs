/// <summary>
/// Russian matcher for the composed message: greetings are fixed phrases checked with
/// MessageContains, the intro and request lookups pass several alternative phrasings to
/// MessageIndexOf, and, unlike the other translators here, it also overrides EricaNameIndex to
/// locate the name in Cyrillic.
/// </summary>
public class RussianMessageTranslator : MessageTranslator
{
    public override bool IsGreetingCharles() => MessageContains("ЗДРАВСТВУЙ ЧАРЛЬЗ");
    public override bool IsGreetingGrandma() => MessageContains("ЗДРАВСТВУЙ МИССИС РЕЙН");
    public override bool IsGreetingJoseph() => MessageContains("ЗДРАВСТВУЙ ДЖОЗЕФ");
    public override bool IsGreetingFather() => MessageContains("ЗДРАВСТВУЙ ОТЕЦ");
    public override bool IsGreetingKathy() => MessageContains("ЗДРАВСТВУЙ КЭТИ");
    public override bool IsGreetingBaby() => MessageContains("ЗДРАВСТВУЙ РЕБЁНКА");
    public override bool IsGreetingFirstborn() => MessageContains("ЗДРАВСТВУЙ УЖЕ");

    protected override int CharlesIntroIndex() => MessageIndexOf("ЭТО ПАПА", "ЭТО ЧАРЛЬЗ", "ЭТО Я ЧАРЛЬЗ", "ЭТО ТВОЙ ПАПА");
    protected override int KathyRequestIndex() => MessageIndexOf("ПОЗВОНИ КЭТИ РЕЙН", "ДАЙ КЭТИ РЕЙН ЧТО ОНА ХОЧЕТ", "КЭТИ РЕЙН ХОЧЕТ ТОЖЕ ПОЗВОНИ", "ДАЙ КЭТИ РЕЙН ТЕБЕ ПОЗВОНИ", "ПОСЛУШАЙ ТОЖЕ КЭТИ РЕЙН");

    public override bool HasAskedForVisit() => MessageContains("ПОГОСТИТЬ", "ВЗГЛЯНУТЬ КЭТИ РЕЙН");

    /// <summary>
    /// Single-phrase lookup for the Cyrillic spelling of the name.
    /// </summary>
    protected override int EricaNameIndex() => MessageIndexOf("ЭРИКА");

    /// <summary>
    /// Step 0 has no punctuation and steps 1 to 3 each add more; any other step, such as 4 or -1,
    /// gives the default line with the extra comma before И.
    /// </summary>
    public override string FinalMessage(int punctuationStep) => punctuationStep switch
    {
        0 => "ЗДРАВСТВУЙ ЭРИКА ЭТО ТВОЙ ПАПА ПОЗВОНИ КЭТИ РЕЙН И ДАЙ ЕЙ ЧТО ОНА ХОЧЕТ ПОКА",
        1 => "ЗДРАВСТВУЙ, ЭРИКА, ЭТО ТВОЙ ПАПА ПОЗВОНИ КЭТИ РЕЙН И ДАЙ ЕЙ ЧТО ОНА ХОЧЕТ ПОКА.",
        2 => "ЗДРАВСТВУЙ, ЭРИКА, ЭТО ТВОЙ ПАПА. ПОЗВОНИ КЭТИ РЕЙН И ДАЙ ЕЙ ЧТО ОНА ХОЧЕТ ПОКА.",
        3 => "ЗДРАВСТВУЙ, ЭРИКА, ЭТО ТВОЙ ПАПА. ПОЗВОНИ КЭТИ РЕЙН И ДАЙ ЕЙ ЧТО ОНА ХОЧЕТ. ПОКА.",
        _ => "ЗДРАВСТВУЙ, ЭРИКА, ЭТО ТВОЙ ПАПА. ПОЗВОНИ КЭТИ РЕЙН, И ДАЙ ЕЙ ЧТО ОНА ХОЧЕТ. ПОКА.",
    };
}
