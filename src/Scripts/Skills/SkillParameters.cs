/*
 * Plain data holder for one skill: numeric Params, name, tier, level cap, price and measure, and
 * its story and description texts.
 */
using AssemblyCSharp;

public class SkillParameters
{
    public float[] Params { get; set; }
    public string Name { get; set; }
    public int Tier { get; set; }
    public int MaximumLevel { get; set; }
    public int LevelPrice { get; set; }
    public int LevelMeasure { get; set; }
    public string Story { get; set; }
    public string Description { get; set; }
    public string RankDescription { get; set; }
    public string[] PropertiesInDescription { get; set; }
}
