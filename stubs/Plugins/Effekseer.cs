// Stand-in for the Effekseer particle-effect plug-in (namespace Effekseer): called members only. The game's
// scripts import the namespace (PlayerManager.Skills34To80.cs) but call none of its members, so the namespace is all
// there is here.
namespace Effekseer {

	/// <summary>Effekseer's effect system; the game's scripts call nothing on it.</summary>
	public static class EffekseerSystem { }
}
