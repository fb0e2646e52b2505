/*
 * Input sources report a left, right or no track turn after each Update.
 */
namespace Assets.Scripts.Input
{
    public enum PossibleHorizontalRotations
    {
        None,
        Left,
        Right
    }

    public interface IInputController
    {
        void Update();
        PossibleHorizontalRotations GetCurrentTrackRotationState();
    }
}
