/// <summary>
/// Kind of a race reward (STS reward_* commands).
/// </summary>
public enum RewardType
{
	/// <summary>reward_coins n.</summary>
	COINS = 0,
	/// <summary>reward_set_attr a v.</summary>
	SET_ATTRIBUTE = 1,
	/// <summary>reward_add_attr a n.</summary>
	ADD_ATTRIBUTE = 2,
	/// <summary>reward_set_skill code lvl.</summary>
	SET_SKILL_LEVEL = 3,
	/// <summary>reward_add_skill code n.</summary>
	ADD_SKILL_LEVEL = 4,
	/// <summary>reward_add_charge code n.</summary>
	SPEC_SKILL_CHARGE = 5,
	/// <summary>reward_skin B|S|A id.</summary>
	SKIN = 6
}
