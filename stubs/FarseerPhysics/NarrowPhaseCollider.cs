// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.NarrowPhaseCollider (narrow phase choice; this engine always uses SAT).
namespace FarseerGames.FarseerPhysics
{
    public enum NarrowPhaseCollider
    {
        SAT
    }
}
