/// <summary>
/// Maps a score to one of sixteen levels from 0 to 15 and their titles, and a level back to its
/// starting score. ScoreToTitle and ScoreToLevel repeat the same thresholds, and LevelToScore holds
/// them as a table, so all three must change together.
/// </summary>
[System.Serializable]
public class ch : UnityEngine.MonoBehaviour
{
	public ch()
	{
	}
	public virtual string ScoreToTitle(int i)
	{
		// For example, 3000 passes 2500 but not 5000, which gives level 3 and the title graduate;
		// any score below 500, negatives included, gives level 0.
		return (i >= 500) ? ((i >= 1000) ? ((i >= 2500) ? ((i >= 5000) ? ((i >= 10000) ? ((i >= 20000) ? ((i >= 35000) ? ((i >= 55000) ? ((i >= 80000) ? ((i >= 100000) ? ((i >= 150000) ? ((i >= 200000) ? ((i >= 250000) ? ((i >= 350000) ? ((i >= 500000) ? this.LevelToTitle(15) : this.LevelToTitle(14)) : this.LevelToTitle(13)) : this.LevelToTitle(12)) : this.LevelToTitle(11)) : this.LevelToTitle(10)) : this.LevelToTitle(9)) : this.LevelToTitle(8)) : this.LevelToTitle(7)) : this.LevelToTitle(6)) : this.LevelToTitle(5)) : this.LevelToTitle(4)) : this.LevelToTitle(3)) : this.LevelToTitle(2)) : this.LevelToTitle(1)) : this.LevelToTitle(0);
	}
	public virtual int ScoreToLevel(int i)
	{
		// Each threshold is the lower bound of its level and equals LevelToScore of that level, so
		// 500000 and above gives 15.
		return (i >= 500) ? ((i >= 1000) ? ((i >= 2500) ? ((i >= 5000) ? ((i >= 10000) ? ((i >= 20000) ? ((i >= 35000) ? ((i >= 55000) ? ((i >= 80000) ? ((i >= 100000) ? ((i >= 150000) ? ((i >= 200000) ? ((i >= 250000) ? ((i >= 350000) ? ((i >= 500000) ? 15 : 14) : 13) : 12) : 11) : 10) : 9) : 8) : 7) : 6) : 5) : 4) : 3) : 2) : 1) : 0;
	}
	/// <summary>
	/// Returns the score a level starts at as a float, so 3 gives 2500; any level outside 0 to 15
	/// gives 0, the same as level 0.
	/// </summary>
	public virtual float LevelToScore(int i)
	{
		float result;
		switch(i) {
		case 0:
			result = 0f;
			break;
		case 1:
			result = 500f;
			break;
		case 2:
			result = 1000f;
			break;
		case 3:
			result = 2500f;
			break;
		case 4:
			result = 5000f;
			break;
		case 5:
			result = 10000f;
			break;
		case 6:
			result = 20000f;
			break;
		case 7:
			result = 35000f;
			break;
		case 8:
			result = 55000f;
			break;
		case 9:
			result = 80000f;
			break;
		case 10:
			result = 100000f;
			break;
		case 11:
			result = 150000f;
			break;
		case 12:
			result = 200000f;
			break;
		case 13:
			result = 250000f;
			break;
		case 14:
			result = 350000f;
			break;
		case 15:
			result = 500000f;
			break;
		default:
			result = 0f;
			break;
		}
		return result;
	}
	public virtual string LevelToTitle(int i)
	{
		// Levels outside 0 to 15 return null rather than a title.
		string result;
		switch(i) {
		case 0:
			result = "rookie";
			break;
		case 1:
			result = "freshman";
			break;
		case 2:
			result = "dani san";
			break;
		case 3:
			result = "graduate";
			break;
		case 4:
			result = "the man";
			break;
		case 5:
			result = "the bawss";
			break;
		case 6:
			result = "sex symbol";
			break;
		case 7:
			result = "rock star";
			break;
		case 8:
			result = "king of pop";
			break;
		case 9:
			result = "boogie man";
			break;
		case 10:
			result = "chick hero";
			break;
		case 11:
			result = "super hero";
			break;
		case 12:
			result = "seagull";
			break;
		case 13:
			result = "norries";
			break;
		case 14:
			result = "mr.president";
			break;
		case 15:
			result = "ace of space";
			break;
		default:
			result = null;
			break;
		}
		return result;
	}
}
