/*
 * Asset holding the tape records; LoadResources rebuilds every record's lines, clips and words in
 * turn.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TapeRecords", menuName = "Telvora/Tape Records")]
public class TapeRecords : ScriptableObject
{
    public Record[] Records;

    public void LoadResources()
    {
        foreach (Record record in Records)
        {
            record.LoadResources();
        }
    }
}
