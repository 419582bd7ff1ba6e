/*
 * Draws elements at random without replacement from a weighted pool. Add puts an element in as
 * many times as its count, and PickRandom removes one copy when it draws. Reset rebuilds the pool
 * from the recorded counts. The shared Element entries link the pool to the record list.
 */
using System.Collections.Generic;
using UnityEngine;


public class DalBucket<T>
{
    private readonly List<Element> pickList;
    private readonly List<Element> list;
    private T buffer;
    private bool bufferEmpty;

    public DalBucket()
    {
        pickList = new List<Element>();
        list = new List<Element>();
        bufferEmpty = true;
    }
    
    /// <summary>The element goes in number times, so it is drawn number times before a Reset.</summary>
    public void Add(T element, int number)
    {
        var entry = new Element { element = element, number = number };
        list.Add(entry);
        for (int i = 0; i < number; i++) pickList.Add(entry);
    }

    public T PickRandom()
    {
        if (pickList.Count == 0) Debug.LogError("Cannot pick. The collection is empty.");
        // Calls alternate. A call with an empty buffer draws a new element and stores it. The next
        // call returns that same element again and empties the buffer.
        if (bufferEmpty)
        {
            int pickedIndex = Random.Range(0, pickList.Count);
            buffer = pickList[pickedIndex].element;
            pickList.RemoveAt(pickedIndex);
            bufferEmpty = false;
        }
        else
        {
            bufferEmpty = true;
        }
        return buffer;
    }

    /// <summary>
    /// Returns the last drawn element, which Reset does not clear.
    /// </summary>
    public T Peek()
    {
        return buffer;
    }

    /// <summary>Puts every added element back, as many times as it was added.</summary>
    public void Reset()
    {
        pickList.Clear();
        foreach (var entry in list)
            for (int i = 0; i < entry.number; i++) pickList.Add(entry);
        bufferEmpty = true;
    }

    private class Element
    {
        public T element;
        public int number;
    }
}
