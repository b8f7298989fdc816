// Stand-in for the DOTween tweening plug-in (namespace DG.Tweening): called members only. The game's scripts
// import the namespace (PlayerManager.Skills34To80.cs, PlayerManager.Skills173To208.cs) but call none of its members, so the namespace
// is all there is here.
namespace DG.Tweening {

	/// <summary>DOTween's entry point; the game's scripts call nothing on it.</summary>
	public static class DOTween { }
}
