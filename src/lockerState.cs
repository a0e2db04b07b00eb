/// <summary>
/// The two states a locker can be in: open or closed.
/// </summary>
public enum lockerState
{
	open,
	close
}
