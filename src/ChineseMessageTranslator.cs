/// <summary>
/// Answers every query about the message with no match: each greeting and the visit check return
/// false, both index lookups return -1, and the final message is one fixed string whatever the
/// punctuation step.
/// </summary>
public class ChineseMessageTranslator : MessageTranslator
{
    public override bool IsGreetingCharles() => false;
    public override bool IsGreetingGrandma() => false;
    public override bool IsGreetingJoseph() => false;
    public override bool IsGreetingFather() => false;
    public override bool IsGreetingKathy() => false;
    public override bool IsGreetingBaby() => false;
    public override bool IsGreetingFirstborn() => false;

    protected override int CharlesIntroIndex() => -1;
    protected override int KathyRequestIndex() => -1;

    public override bool HasAskedForVisit() => false;

    public override string FinalMessage(int punctuationStep) => "NOT IMPLEMENTED!";
}
