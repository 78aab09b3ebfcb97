/*
 * Splits a list at random into items to use and items to disable; RandomGameObjects adds nothing
 * to the GameObject version.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RandomGameObjects : RandomElements<GameObject>
{
}

public class RandomElements<T>
{
    public List<T> ToUse;
    public List<T> ToDisable;

    public static RandomElements<T> Get(List<T> elements, int minCount, int maxCount)
    {
        // The upper bound is exclusive, so Get on a list of 6 with bounds 3 and 6 uses 3, 4 or 5
        // items.
        int elementsToUseCount = Random.Range(minCount, maxCount);

        // Sorting the indices by random keys shuffles them; the first count go to ToUse and all
        // the others to ToDisable.
        var indices = Enumerable.Range(0, elements.Count).OrderBy(x => Random.value).ToList();

        return new RandomElements<T>()
        {
            ToUse = indices
                .Take(elementsToUseCount)
                .Select(index => elements[index])
                .ToList(),
            ToDisable = indices
                .Skip(elementsToUseCount)
                .Take(elements.Count - elementsToUseCount)
                .Select(index => elements[index])
                .ToList()
        };
    }
}
