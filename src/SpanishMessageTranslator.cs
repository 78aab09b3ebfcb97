/// <summary>
/// Provides Spanish phrase rules for MessageTranslator. Every check is a substring test on the
/// stored message, and phrases containing "KATHY RAIN" also match with just "KATHY". "HOLA NENA"
/// counts as greeting the baby and "HOLA BEBÉ" as greeting the firstborn. The name check uses the
/// base default "ERICA". FinalMessage adds punctuation in steps: 1 adds a comma after HOLA, 2 a
/// period after the intro, and 3 a period after the name and after the request. Only step 4 and
/// above, or a negative step, adds the closing period.
/// </summary>
public class SpanishMessageTranslator : MessageTranslator
{
    public override bool IsGreetingCharles() { return MessageContains("HOLA CHARLES"); }
    public override bool IsGreetingGrandma() { return MessageContains("HOLA SEÑORA RAIN"); }
    public override bool IsGreetingJoseph() { return MessageContains("HOLA JOSEPH"); }
    public override bool IsGreetingFather() { return MessageContains("HOLA PADRE"); }
    public override bool IsGreetingKathy() { return MessageContains("HOLA KATHY"); }
    public override bool IsGreetingBaby() { return MessageContains("HOLA NENA"); }
    public override bool IsGreetingFirstborn() { return MessageContains("HOLA BEBÉ"); }

    /// <summary>
    /// "SOY PADRE" does not match inside "SOY TU PADRE", so both are listed.
    /// </summary>
    protected override int CharlesIntroIndex() { return MessageIndexOf("SOY PADRE", "SOY CHARLES", "SOY YO CHARLES", "SOY TU PADRE"); }
    protected override int KathyRequestIndex() { return MessageIndexOf("LLAMA A KATHY RAIN", "DALE A KATHY RAIN LO QUE QUIERA", "ESCUCHA A KATHY RAIN", "KATHY RAIN LLAMA"); }
    public override bool HasAskedForVisit() { return MessageContains("VISITA", "VER A KATHY RAIN"); }


    public override string FinalMessage(int punctuationStep)
    {
        switch (punctuationStep)
        {
            case 0:  return "HOLA ERICA SOY TU PADRE DEBES LLAMAR A KATHY RAIN Y DALE LO QUE QUIERE ADIOS";
            case 1:  return "HOLA, ERICA SOY TU PADRE DEBES LLAMAR A KATHY RAIN Y DALE LO QUE QUIERE ADIOS";
            case 2:  return "HOLA, ERICA SOY TU PADRE. DEBES LLAMAR A KATHY RAIN Y DALE LO QUE QUIERE ADIOS";
            case 3:  return "HOLA, ERICA. SOY TU PADRE. DEBES LLAMAR A KATHY RAIN Y DALE LO QUE QUIERE. ADIOS";
            default: return "HOLA, ERICA. SOY TU PADRE. DEBES LLAMAR A KATHY RAIN Y DALE LO QUE QUIERE. ADIOS.";
        }
    }
}
