// the namespaces TournamentControl imports

namespace Assets.Scripts.Skills
{
}

namespace Assets.Scripts.Utilness
{
}

namespace Assets.Scripts.Debug
{
}

namespace Assets.Scripts.ControlConfiguration
{
}

namespace Assets.Scripts.ConfigurableResources
{
}
