/*
 * A Dictionary that sets IsChanged and raises PropertyChanged, with null event args, on every
 * indexer write, Add, Clear and successful Remove; IsChanged stays true until setUnchanged. These
 * members hide rather than override the base ones, so changes made through a Dictionary or
 * IDictionary reference neither set the flag nor raise the event.
 */
using System.Collections.Generic;
using System.ComponentModel;

 
public class ObservableDictionary<Tkey, TValue> : Dictionary<Tkey, TValue>, INotifyPropertyChanged
{
    private bool isChanged;

    public bool IsChanged { get { return isChanged; } }
 
    public ObservableDictionary() : base() { }
 
    public new TValue this[Tkey key] { 
        get {
            return base[key];
        }
        set {
            base[key] = value;
            collectionChanged();
        }
    }
 
    public new void Add(Tkey key, TValue value)
    { 
        base.Add(key, value); 
        collectionChanged();
    }
 
    public new void Clear()
    { 
        base.Clear(); 
        collectionChanged();
    }
 
    public new bool Remove(Tkey key)
    {
        if(base.Remove(key)) {
            collectionChanged();
            return true;
        }
        return false;
    }

    public void setUnchanged()
    {
        isChanged = false;
    }
 
    public event PropertyChangedEventHandler PropertyChanged;
 
    public void collectionChanged()
    {
        isChanged = true;
        if(PropertyChanged != null)
            PropertyChanged(this, null);
    }
}
