// Stand-ins for two parts of a vehicle kit (namespace EVP) that is not in this repository:
// TireFxData names them, and no script calls a member of either.
namespace EVP
{
    public class TireMarksRenderer : UnityEngine.MonoBehaviour { }
    public class TireParticleEmitter : UnityEngine.MonoBehaviour { }
}
