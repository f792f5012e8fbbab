/// <summary>
/// Base world type whose Update, UnlockMission and CheckTracksUnlocked do nothing unless
/// overridden.
/// </summary>
public abstract class World
{
	private int missionsUnlocked;

	protected World()
	{

	}

	//BASE CLASS METHODS
	public virtual void Update() { }

	public virtual void UnlockMission(int missionConstant) { }

	public virtual void CheckTracksUnlocked() { }
}
