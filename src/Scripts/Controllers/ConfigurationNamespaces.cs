// The namespaces of the newer configuration code that TournamentControl imports. Nothing of theirs is used here
// beyond the imports, so they are declared empty.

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
