// AnimatedBackground imports this namespace; the animation player it uses
// (AnimationDataController.PlayerAnimationData) is declared in the global namespace, where its
// other callers reach it.
namespace BunnyRabbit.Game.Players
{
}
