namespace Assets.Scripts.RingSpawnManager
{
    /// <summary>
    /// This interface defines a spawn manager in charge of continuously spawning TrackEntityRing objects, making the track ring infinitely long.
    /// </summary>
	public interface IContinuousRingSpawnManager
	{
        void Update();
    }
}
