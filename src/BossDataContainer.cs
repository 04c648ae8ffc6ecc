/// <summary>
/// Boss fight progress kept beside its BossData: damage totals overall and per stage, movement
/// timing and count, wave indices, and a win flag.
/// </summary>
public class BossDataContainer

{

	public BossData _data;


	public int currentDamage;


	public int currentStageDamage;


	public float currentTimePerMovement;


	public int numMovementsInCurrentStage;


	public int currentWaveIndex;


	public bool hasWonLevel;


	public int actualWave;
}
