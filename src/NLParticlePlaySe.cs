using UnityEngine;

/// <summary>
/// パーティクルに合わせて SE を鳴らすコンポーネント (NLSoundManager が参照を持つだけで、呼ばれるメンバーはない)
/// </summary>
public class NLParticlePlaySe : MonoBehaviour
{
}
