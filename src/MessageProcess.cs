/*
 * Checks a composed message against the current language's phrase rules and writes each result
 * into named variables. Process looks up the translator by the active language name, stores the
 * message in it, and sets the greeting, content and word-order flags. It also writes the
 * unpunctuated final message. UpdateFinalMessage later rewrites FinalMessage with more
 * punctuation, using the translator chosen by the last Process call.
 */
using System.Collections.Generic;
using UnityEngine;
using AC;

public class MessageProcess
{
    private readonly Variables variables;
    private MessageTranslator messageTranslator;
    /// <summary>
    /// One translator per language is created with each MessageProcess and reused across calls.
    /// </summary>
    private readonly Dictionary<string, MessageTranslator> translators = new Dictionary<string, MessageTranslator>()
    {
        { "English", new EnglishMessageTranslator() },
        { "German", new GermanMessageTranslator() },
        { "French", new FrenchMessageTranslator() },
        { "Spanish", new SpanishMessageTranslator() },
        { "Italian", new ItalianMessageTranslator() },
        { "Polish", new PolishMessageTranslator() },
        { "Russian", new RussianMessageTranslator() },
        { "Brazilian Portuguese", new BrazilianPortugueseMessageTranslator() },
        { "Chinese", new ChineseMessageTranslator() },
    };

    public MessageProcess(Variables variables)
    {
        this.variables = variables;
    }

    public void Process(string message)
    {
        // The dictionary indexer throws KeyNotFoundException for a language name not listed above.
        messageTranslator = translators[Options.GetLanguageName()];
        messageTranslator.SetMessage(message);
        variables.GetVariable("IsGreetingCharles").BooleanValue = messageTranslator.IsGreetingCharles();
        variables.GetVariable("IsGreetingGrandma").BooleanValue = messageTranslator.IsGreetingGrandma();
        variables.GetVariable("IsGreetingJoseph").BooleanValue = messageTranslator.IsGreetingJoseph();
        variables.GetVariable("IsGreetingFather").BooleanValue = messageTranslator.IsGreetingFather();
        variables.GetVariable("IsGreetingKathy").BooleanValue = messageTranslator.IsGreetingKathy();
        variables.GetVariable("IsGreetingBaby").BooleanValue = messageTranslator.IsGreetingBaby();
        variables.GetVariable("IsGreetingFirstborn").BooleanValue = messageTranslator.IsGreetingFirstborn();

        variables.GetVariable("HasEricaName").BooleanValue = messageTranslator.HasEricaName();
        variables.GetVariable("HasCharlesIntro").BooleanValue = messageTranslator.HasCharlesIntro();
        variables.GetVariable("HasKathyRequest").BooleanValue = messageTranslator.HasKathyRequest();
        variables.GetVariable("HasAskedForVisit").BooleanValue = messageTranslator.HasAskedForVisit();
        variables.GetVariable("IsSentenceInRightOrder").BooleanValue = messageTranslator.IsSentenceInRightOrder();
        // Step 0 is the final sentence without punctuation.
        variables.GetVariable("FinalMessage").SetStringValue(messageTranslator.FinalMessage(0), -1);
    }

    public void UpdateFinalMessage(int step)
    {
        // If Process has not run yet, messageTranslator is still null here.
        variables.GetVariable("FinalMessage").SetStringValue(messageTranslator.FinalMessage(step), -1);
    }
}
