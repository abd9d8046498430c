/// <summary>
/// Counts active skill instances, never below zero; the view is active while any remain.
/// </summary>
public class SkillSemaphore
{
	private int activeInstances;
			
	public void skillStarted()
	{
		activeInstances += 1;
	}
	public void skillExpired()
	{
		activeInstances -= 1;
		if (activeInstances < 0)
		{
			activeInstances = 0;
		}
	}
	public bool isViewActive()
	{
		return activeInstances > 0;
	}
}
