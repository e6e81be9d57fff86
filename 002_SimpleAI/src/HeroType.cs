/// <summary>
/// The heroes a player can pick; the lobby RPCs carry it as an int.
/// </summary>
public enum HeroType
{
	Unassigned = -1,
	Orc,
	Paladin,
	Phoenix,
	Pillbug,
	RedStorm,
	SpiderQueen,
	Soultaker
}
