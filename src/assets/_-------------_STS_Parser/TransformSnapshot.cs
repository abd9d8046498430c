using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds information about a transform we can save and restore later.
/// 
/// <para>Sample code on how to use this class:</para>
/// <para></para>
/// <para><code>TransformSnapshot mySnapshot = new TransformSnapshot(myObject.transform);</code></para>
/// 
/// <para>Move, position, rotate or otherwise change myObject's transform position, etc.</para>
/// <para>myObject.transform.position = Vector3.zero;</para>
/// <para></para>
/// <para>Finally restore the saved transform to myObject</para>
/// <para>mySnapshot.restoreTransform(myObject, TransformSnapshot.SnapshotRestoreMode.LOCAL);</para>
/// 
/// </summary>
public class TransformSnapshot
{
    /// <summary>
    /// Creates a new <c>TransformSnapshot</c> instance and attaches a transform
    /// snapshot to it.
    /// </summary>
    /// <param name="t">Transform to save (including its children)</param>
    public TransformSnapshot(Transform t)
    {
        // Root data is saved first, then every descendant depth-first.
        SnapshotData sdata = new SnapshotData(t);
        hierarchy = new SimpleTree(sdata);

        //saving children
        saveTransformChildren(t, hierarchy.Root);
    }

    /// <summary>
    /// Creates a new initializes instance of <c>TransformSnapshot</c>.
    /// 
    /// You can use this constructor to create a TransformSnapshot instance
    /// without using an existing transform.
    /// </summary>
    public TransformSnapshot()
    {
    }

    /// <summary>
    /// Enumeration of restore mode.
    /// 
    /// LOCAL will only restore the local part of the transform snapshot.
    /// GLOBAL will only restore the global part of the transform snapshot.
    /// </summary>
    public enum SnapshotRestoreMode
    {
        LOCAL, GLOBAL
    }

    /// <summary>
    /// Null after the parameterless constructor until buildFromString assigns it.
    /// </summary>
    private SimpleTree hierarchy;

    /// <summary>
    /// Gets or sets whether to ignore the root game object name check when restoring
    /// the snapshot.
    /// 
    /// Normally when restoring a snapshot, we check to see whether the target transform's game object
    /// has the same name as the snapshot's root game object.
    /// 
    /// Setting this property will disable the check and will restore the snapshot even
    /// if the target transform doesn't have the same name with the root transform name.
    /// </summary>
    public bool IgnoreRootGameObjectName
    {
        set;
        get;
    }

    /// <summary>
    /// Restore the snapshot to the target <c>UnityEngine.Transform</c>
    /// 
    /// If mode is LOCAL, only the local part of the snapshot will be restored.
    /// If mode is GLOBAL, only the global part of the snapshot will be restored.
    /// </summary>
    /// <param name="go">Target UnityEngine.GameObject to restore the snapshot into</param>
    /// <param name="mode">Specifies whether to restore local or global transform values</param>
    public void restoreTransform(GameObject go, SnapshotRestoreMode mode = SnapshotRestoreMode.LOCAL)
    {
        if (hierarchy == null)
        {
            Debug.LogError("No transform is saved. There is nothing to restore.");
            return;
        }
       

        //name check
        if ((go.name == hierarchy.Root.Value.GameObjectName) || this.IgnoreRootGameObjectName)
        {
            restoreTransformChildren(go, hierarchy.Root, mode);
        }
        else
        {
            Debug.LogError("Root gameObject name is different! Stopping restore.");
            return;
        }
    }

    public override string ToString()
    {
        return hierarchy.ToString();
    }

    /// <summary>
    /// The text is a root "[...]" followed by "[...]" nodes. '#' makes the last node the parent of
    /// following nodes, and '*' moves the parent up one level. For example, "[A]#[B]#[C]*[D]" gives
    /// A with children B and D, and C under B.
    /// </summary>
    public static TransformSnapshot buildFromString(string s)
    {
        TransformSnapshot snapshot = new TransformSnapshot();

        //get root
        int closeBracket = s.IndexOf("]");
        // Everything up to and including the first ']' is the root; the rest is trimmed of
        // surrounding whitespace.
        string snapshotRootString = s.Substring(0, closeBracket + 1);
        string remainingText = s.Remove(0, closeBracket + 1).Trim();

        snapshot.hierarchy = new SimpleTree(new SnapshotData(snapshotRootString));
        SimpleTreeNode parentNode = null;
        SimpleTreeNode currentNode = snapshot.hierarchy.Root;

        while (remainingText.Length > 0)
        {
            if (remainingText[0] == '[')
            {                
                int openBrace = remainingText.IndexOf("]");
                string nodeString = remainingText.Substring(0, openBrace + 1);
                remainingText = remainingText.Remove(0, openBrace + 1);

                currentNode = new SimpleTreeNode(new SnapshotData(nodeString));
                // parentNode is null until the first '#', so children may only be listed after
                // descending with '#'.
                parentNode.addChild(currentNode);
            } else if (remainingText[0] == '#')
            {
                //going to child node
                remainingText = remainingText.Remove(0,1);
                parentNode = currentNode;
            } else if (remainingText[0] == '*')
            {
                //going back to current parent's parent node
                remainingText = remainingText.Remove(0, 1);
                parentNode = parentNode.Parent;
            }
        }

        return snapshot;
    }

	private void restore(GameObject go, SnapshotData d, SnapshotRestoreMode mode)
	{
		// Exactly one of global or local data is applied per node.
		if(mode == SnapshotRestoreMode.GLOBAL)		
			d.restoreGlobalData(go);
		
		if(mode == SnapshotRestoreMode.LOCAL)
			d.restoreLocalData(go);
	}
	
	private void saveTransformChildren(Transform parentTransform, SimpleTreeNode parentNode)
	{
        // Enumerating a Transform yields only its direct children; recursion covers deeper levels.
        foreach (Transform t in parentTransform)
		{
			SimpleTreeNode n = new SimpleTreeNode(new SnapshotData(t));
			parentNode.addChild(n);
			
			saveTransformChildren(t, n);
		}
	}

	private void restoreTransformChildren(GameObject parentTransformGO, SimpleTreeNode parentNode, SnapshotRestoreMode mode)
	{
		restore(parentTransformGO, parentNode.Value, mode);
		
		//attempt to find child
		foreach (SimpleTreeNode n in parentNode.Children)
		{
			// Children are matched by name. Every same-named child receives that node's data, and
			// snapshot nodes with no match are skipped.
			foreach(Transform t in parentTransformGO.transform)
			{
				if(t.gameObject.name == n.Value.GameObjectName)
				{
					restoreTransformChildren(t.gameObject, n, mode);
				}
			}
		}
	}

	
}
