/*
 * Counts taken slots up to AllowedItems: P takes one and returns false when full, V gives one
 * back, and reset sets the count to zero.
 */
using UnityEngine;

public class Semaphore
{
    private int currentItems = 0;
    public int AllowedItems {get;set;}

    public Semaphore()
    {
    }

    public bool P()
    {
        if(currentItems < AllowedItems)
        {
            currentItems++;
            return true;
        }
        return false;
    }

    public void V()
    {
        if (currentItems < 0)
        {
            throw new System.Exception("Negative number of items in semaphore!");
        }
        currentItems--;
    }

    public void reset()
    {
        currentItems = 0;
    }
}
