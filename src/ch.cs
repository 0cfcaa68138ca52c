[System.Serializable]
public class ch : UnityEngine.MonoBehaviour
{
	public ch()
	{
	}
	public virtual string ScoreToTitle(int i)
	{
		return (i >= 500) ? ((i >= 1000) ? ((i >= 2500) ? ((i >= 5000) ? ((i >= 10000) ? ((i >= 20000) ? ((i >= 35000) ? ((i >= 55000) ? ((i >= 80000) ? ((i >= 100000) ? ((i >= 150000) ? ((i >= 200000) ? ((i >= 250000) ? ((i >= 350000) ? ((i >= 500000) ? this.LevelToTitle(15) : this.LevelToTitle(14)) : this.LevelToTitle(13)) : this.LevelToTitle(12)) : this.LevelToTitle(11)) : this.LevelToTitle(10)) : this.LevelToTitle(9)) : this.LevelToTitle(8)) : this.LevelToTitle(7)) : this.LevelToTitle(6)) : this.LevelToTitle(5)) : this.LevelToTitle(4)) : this.LevelToTitle(3)) : this.LevelToTitle(2)) : this.LevelToTitle(1)) : this.LevelToTitle(0);
	}
	public virtual int ScoreToLevel(int i)
	{
		return (i >= 500) ? ((i >= 1000) ? ((i >= 2500) ? ((i >= 5000) ? ((i >= 10000) ? ((i >= 20000) ? ((i >= 35000) ? ((i >= 55000) ? ((i >= 80000) ? ((i >= 100000) ? ((i >= 150000) ? ((i >= 200000) ? ((i >= 250000) ? ((i >= 350000) ? ((i >= 500000) ? 15 : 14) : 13) : 12) : 11) : 10) : 9) : 8) : 7) : 6) : 5) : 4) : 3) : 2) : 1) : 0;
	}
	public virtual float LevelToScore(int i)
	{
		float result;
		switch(((int)i)) {
		case 0:
			result = ((float)0);
			break;
		case 1:
			result = ((float)500);
			break;
		case 2:
			result = ((float)1000);
			break;
		case 3:
			result = ((float)2500);
			break;
		case 4:
			result = ((float)5000);
			break;
		case 5:
			result = ((float)10000);
			break;
		case 6:
			result = ((float)20000);
			break;
		case 7:
			result = ((float)35000);
			break;
		case 8:
			result = ((float)55000);
			break;
		case 9:
			result = ((float)80000);
			break;
		case 10:
			result = ((float)100000);
			break;
		case 11:
			result = ((float)150000);
			break;
		case 12:
			result = ((float)200000);
			break;
		case 13:
			result = ((float)250000);
			break;
		case 14:
			result = ((float)350000);
			break;
		case 15:
			result = ((float)500000);
			break;
		default:
			result = ((float)0);
			break;
		}
		return result;
	}
	public virtual string LevelToTitle(int i)
	{
		string result;
		switch(((int)i)) {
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
