/*
 * Base class for list entries. A list's NewItem fills itemIntCB and itemArrCB, then the list sets
 * index and calls Init with the entry's data. inited lets subclasses run setup once, and
 * parameters is a reused ArrayList for itemArrCB reports.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Item_General : MonoBehaviour 
{
    public CallbackWithInt itemIntCB;
    public CallbackWithArray itemArrCB;

    public int ID;
    public int index;

    public ItemState state;

    protected bool inited = false;

    protected List<string> languageList;

    protected ArrayList parameters = new ArrayList();

    public virtual void Init(object obj)
    {
    }

    public virtual void Recycle()
    {

    }

    public virtual void SetState(ItemState state)
    {
        this.state = state;
    }

    public virtual void OnTimeUpdate(float deltaTime)
    {

    }
}
