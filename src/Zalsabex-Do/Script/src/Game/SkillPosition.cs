using System;
using AssemblyCSharp.Game;

namespace AssemblyCSharp.Game
{
	/// <summary>
	/// Instances sort by position in ascending order.
	/// </summary>
	public class SkillPosition : IComparable<SkillPosition>
	{
		public float position;
		public SkillBase skill;
		public bool isViewCreated;
		//online: true ha van view, offline: true ha hozzaadtuk az effect pool-hoz
		
		/// <summary>
		/// Initializes a new instance of the <see cref="AssemblyCSharp.Game.SkillPosition"/> class.
		/// </summary>
		public SkillPosition ()
		{
		}
		
		/// <summary>
		/// Compares to.
		/// </summary>
		/// <returns>The to.</returns>
		/// <param name="sp">Sp.</param>
		public int CompareTo (SkillPosition sp)
		{
			// sp must not be null, or reading sp.position throws NullReferenceException.
			if (this.position < sp.position)
				return -1;
			if (this.position == sp.position)
				return 0;
			else
				return 1;
		}
	}
}
