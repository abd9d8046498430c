using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class SimpleTreeNode
{
    SnapshotData _value = null;
    SimpleTreeNode parent = null; 
    List<SimpleTreeNode> children = new List<SimpleTreeNode>();

    public SimpleTreeNode(SnapshotData _value)
    {
        this._value = _value;
    }

    public SimpleTreeNode Parent
    {
        get
        {
            return parent;
        }

        set
        {
            parent = value;
        }
    }

    public SnapshotData Value
    {
        get
        {
            return _value;
        }
    }

    /// <summary>
    /// Returns a copy, so callers may add or remove children while iterating it.
    /// </summary>
    public IEnumerable<SimpleTreeNode> Children
    {
        get
        {
            List<SimpleTreeNode> result = new List<SimpleTreeNode>(children);
            return result;
        }
    }

    /// <summary>
    /// The child is not detached from any earlier parent, so adding it twice lists it under both.
    /// </summary>
    public void addChild(SimpleTreeNode child)
    {
        children.Add(child);
        child.Parent = this;
    }

    /// <summary>
    /// The removed node keeps its Parent reference.
    /// </summary>
    public void removeChild(SimpleTreeNode child)
    {
        children.Remove(child);
    }

    public SimpleTreeNode getChildAtIndex(int index)
    {
        return children[index];
    }

    /// <summary>
    /// Returns a string representation of the tree. The tree is built depth first (the subchildren of child n will be processed first). Symbols used: '#' as a node seperator (like a comma), '*' as a subtree terminator (like a closing parenthesis).
    /// </summary>
    public override string ToString()
    {
        // Example: root A with children B (which has child C) and D gives "A#B#C*D*". Leaves get
        // no '*'.
        string s = _value.ToString();
        if (children.Count == 0)
        {
            return s;
        }
        s += "#";
        for (int i = 0; i < children.Count; i++)
        {
            s += children[i].ToString();
        }
        s += "*";
        return s;
    }
}
