/*
 * Data holder for one catalogue part: its name, its number within its kind, its price and its
 * kind. It also holds int-keyed position, rotation and scale offset maps, each of which starts
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class SnailParts
{
    public string name;
    public int partcode;
    public int price;
    public SelectedPartMode snailpart;
    public Dictionary<int, Vector3> positionOffset = new Dictionary<int, Vector3>();
    public Dictionary<int, Quaternion> rotationOffset = new Dictionary<int, Quaternion>();
    public Dictionary<int, Vector3> scaleOffset = new Dictionary<int, Vector3>();
}
