using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Tree which supports retrieving every descendant node (child, subchild etc...) relative to the current node.
/// Every node is represented instance of the SimpleTreeNode class, whose instances are recursively referenced within the tree.
/// </summary>
public class SimpleTree
{
    private SimpleTreeNode root = null;

    /// <summary>
    /// The root wraps the given snapshot; children are attached through Root.addChild.
    /// </summary>
    public SimpleTree(SnapshotData rootObject)
    {
        root = new SimpleTreeNode(rootObject);
    }

    public SimpleTreeNode Root
    {
        get {return root;}
    }

    /// <summary>
    /// Uses the node's depth-first '#' and '*' format.
    /// </summary>
    public override string ToString()
    {
        return root.ToString();
    }
}
