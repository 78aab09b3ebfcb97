/*
 * Holds the parsed sections. At construction it flattens each credit's title, followed by its
 * names, into TranslatableStrings in section order, keeping empty strings.
 */
using System.Collections.Generic;
using System.Linq;

public class ParsedCredits
{
    public List<string> TranslatableStrings;
    public List<Section> Sections = new List<Section>();

    public ParsedCredits(List<Section> sections)
    {
        Sections = sections;
        // The list is built once here, so later edits to Sections do not show up in it.
        TranslatableStrings = GetTranslatableStrings().ToList();
    }

    public int SectionsCount => Sections.Count;

    private IEnumerable<string> GetTranslatableStrings() 
    {
        foreach (var section in Sections)
        {
            foreach (var credit in section.credits)
            {
                yield return credit.Title;
                foreach (var name in credit.Names)
                {
                    yield return name;
                }
            }
        }
    }
}

public class Section
{
    /// <summary>
    /// HasCredits and HasNames keep the parser from closing a section or credit that is still
    /// empty.
    /// </summary>
    public bool HasCredits => credits.Count > 0;
    public List<Credit> credits = new List<Credit>();
    public void Add(Credit credit)
    {
        credits.Add(credit);
    }
}

public class Credit
{
    public string Title;
    public bool HasNames => Names.Count > 0;
    public List<string> Names = new List<string>();
    public void Add(string name)
    {
        Names.Add(name);
    }
}
