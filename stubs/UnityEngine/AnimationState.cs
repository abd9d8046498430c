// Stand-in for UnityEngine.AnimationState (Unity is not available here): one named animation of an Animation and whether it plays.
namespace UnityEngine
{
	public sealed class AnimationState
	{
		private readonly Animation owner;

		internal AnimationState(Animation owner, string name)
		{
			this.owner = owner;
			this.name = name;
		}

		public string name { get; private set; }

		/// True while it plays.
		public bool enabled
		{
			get { return owner.IsPlaying(name); }
			set
			{
				if (value)
				{
					owner.SetPlaying(name, true);
				}
				else
				{
					owner.Stop(name);
				}
			}
		}
	}
}
