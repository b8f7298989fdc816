/// <summary>
/// Unity sorting layer names as string constants. Unity matches sorting layers by name, so each
/// value must be spelled exactly as the layer is defined in the project's tag and layer settings.
/// </summary>
public static class SortingLayerName
{
	public const string BACKGROUND = "Background";
	public const string DEFAULT = "Default";
	public const string SLAMMER = "Slammer";
	public const string UIBACK = "UIBack";
	public const string BACK_PARTICLE = "BackParticle";
	public const string UI = "UI";
	public const string PARTICLE = "Particle";
	public const string UIMODAL = "UIModal";
	public const string MODAL_PARTICLE = "ModalParticle";
	public const string UIFRONT = "UIFront";
	public const string FRONT_PARTICLE = "FrontParticle";
	public const string SYSTEM_MODAL = "SystemModal";
}
