/*
 * Turns a credits CSV into sections of titled credits. Parse splits the text into a grid, checks
 * the header row, and then reads the rows from 1 onward. Column 0 marks a new section, column 1 a
 * new title and column 2 a name. The helpers share one open section and one open credit through
 * fields, and close them when a new marker appears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CreditsParser
{
    private string[,] creditsData;
    private int currentRow;

    private int totalColumns;
    private int totalRows;
    public ParsedCredits Parse(TextAsset CSVFile)
    {
        // The grid is indexed [column, row], which is how the header check and GetRow read it.
        creditsData = AC.CSVReader.SplitCsvGrid(CSVFile.text);
        ValidateCreditsData();
        return ParseCredits();
    }

    private void ValidateCreditsData()
    {
        if (creditsData[0,0] != "Section" || creditsData[1,0] != "Title" || creditsData[2,0] != "Lines")
        {
            throw new Exception("Incorrect headers in credits CSV. Please verify that the correct file is connected");
        }
    }

    private ParsedCredits ParseCredits()
    {
        totalColumns = creditsData.GetLength(0);
        totalRows = creditsData.GetLength(1);

        // Row 0 holds the headers. Row 1 always opens the first credit, and its section cell is
        // not read.
        currentRow = 1;
        var row = GetRow();

        var sections = new List<Section>();

        var currentSection = new Section();
        var currentCredits = new Credit
        {
            Title = row[1],
            Names = { row[2] }
        };

        NextRow();

        while (currentRow < totalRows)
        {
            row = GetRow();

            // A title closes the open credit only once that credit has a name. Empty cells still
            // count as names because every row adds column 2. Example: rows (Dev, Code, A), (-, -,
            // B), (-, Art, C), (Music, Audio, D) give [Code: A, B; Art: C] and then [Audio: D].
            if (!string.IsNullOrEmpty(row[1]) && currentCredits.HasNames)
            {
                currentSection.Add(currentCredits);
                currentCredits = new Credit
                {
                    Title = row[1]
                };
            }

            // The credit is closed before this check. On a row with both markers, the finished
            // credit goes to the old section and the new title starts the new one.
            if (!string.IsNullOrEmpty(row[0]) && currentSection.HasCredits)
            {
                sections.Add(currentSection);
                currentSection = new Section();
            }

            currentCredits.Add(row[2]);

            NextRow();
        }

        currentSection.Add(currentCredits);
        sections.Add(currentSection);
        return new ParsedCredits(sections);
    }

    private string[] GetRow()
    {
        string[] cells = new string[totalColumns];
        for (int i = 0; i < totalColumns; i++)
        {
            string cell = creditsData[i, currentRow];
            // Missing cells become empty strings, and each "[" in a cell becomes a line break.
            cells[i] = cell == null ? "" : cell.Trim().Replace("[", "\n");
        }

        return cells;
    }

    private void NextRow()
    {
        currentRow++;
    }
}
