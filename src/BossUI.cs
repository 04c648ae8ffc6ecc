/*
 * Shows the current boss. SetEnemy links the enemy back to this bar and loads its name, avatar and
 * bar materials. Update shakes the bar holder with a spring, orbits one crystal icon per reward
 * point and flashes the bar when boss health changes. Start must run first, because it builds the
 * pool of eight crystal copies. Losing the boss reference makes the bar inactive.
 */
using UnityEngine;

public class BossUI : MonoBehaviour
{
	public Transform barHolder;

	public Vector3 _barHolderStartPosition;
	public Renderer avatarRenderer;
	public Material _avatarMat;
	public Enemy _currentBossEnemy;
	public int _lastEnemyHealth;
	public SpringFloat _barSpring = new SpringFloat(1f, 0.3f);
	public SpringFloat _flashSpring = new SpringFloat(1f, 0.5f);

	public Renderer barRenderer;
	public Material _barMat;
	public SpringVector3 _shakeSpring = new SpringVector3(Vector3.one, new Vector3(0.3f, 0.3f, 0.3f));
	public Vector3 _shakeDir;
	public TMPro.TextMeshPro nameText;

	public Transform crystalDisplayHolder;
	public GameObject crystalUITemplate;
	public GameObject[] _crystalUIList;

	/// <summary>
	/// Upper bound on crystals shown, so a reward of 12 shows 8.
	/// </summary>
	public const int CRYSTALS_MAX = 8;

	public bool isActive;
	public PlayerUI _playerUI;

	// Joins the player's UI, hidden until a boss is set.
	public void Setup(PlayerUI playerUI)
	{
		_playerUI = playerUI;
		SetActive(false, false);
	}
    public void Start()
    {
		//remove old scrambled template
		if (transform.childCount > 0)
			Destroy(transform.GetChild(0).gameObject);

		// Rest position captured once, from which the shake offset and the slide are measured.
		_barHolderStartPosition = barHolder.localPosition;

		crystalUITemplate.SetActive(false);
		_crystalUIList = new GameObject[CRYSTALS_MAX];
		for (int i = 0; i < CRYSTALS_MAX; i++)
		{

			GameObject NewCrystalUIObject = (GameObject)GameObject.Instantiate(crystalUITemplate);
			NewCrystalUIObject.transform.parent = crystalDisplayHolder;
			NewCrystalUIObject.transform.localScale = crystalUITemplate.transform.localScale;
			NewCrystalUIObject.transform.localEulerAngles = crystalUITemplate.transform.localEulerAngles;
			// Copies start 0.4 units apart along local x, e.g. the fourth at +1.2. The orbit in
			// Update replaces these positions while a boss is active.
			NewCrystalUIObject.transform.localPosition = crystalUITemplate.transform.localPosition + new Vector3(0.4f * i, 0f, 0f);
			NewCrystalUIObject.SetActive(false);
			_crystalUIList[i] = NewCrystalUIObject;
		}
	}

	public void SetCrystalUICount(int count)
    {

		for (int i = 0; i < CRYSTALS_MAX; i++)
		{
			// Shows the first count icons: zero hides them all, and anything over eight shows all
			// eight.
			_crystalUIList[i].SetActive(count > i);
		}
	}

	// Update is called once per frame
	public void Update()
	{
		
		if (_currentBossEnemy != null && isActive)
        {

			int crystalCount = Mathf.Clamp(_currentBossEnemy.awardOnBossDead, 0, CRYSTALS_MAX);
			for (int i = 0; i < crystalCount; i++)
			{
				// Each icon takes an eighth of a turn whatever the reward count, so five crystals
				// fill five of eight slots on a 0.3-radius circle turning 0.5 radians per second.
				float t = i / (float)CRYSTALS_MAX;
				float angle = t * Mathf.PI * 2f + Time.time * 0.5f;
				Vector3 startPos = crystalUITemplate.transform.localPosition;
				Vector3 offsetPos = new Vector3(Mathf.Sin(angle) * 0.3f, Mathf.Cos(angle) * 0.3f, 0f);
				_crystalUIList[i].transform.localPosition = startPos + offsetPos;
			}
		}

		if (_currentBossEnemy == null)
		{
			isActive = false;
        }

		

		SetActive(isActive, true);

		_shakeSpring.springConstant = Time.deltaTime * 2f;
		_barSpring.springConstant = Time.deltaTime * 10f;
		_flashSpring.springConstant= Time.deltaTime * 10f;
		_shakeDir = _shakeSpring.GetValue(Vector3.zero);
		Vector3 slide = new Vector3(0f, (_currentBossEnemy) ? -((1.33f * 0.5f)+ 0.13323f) : 0f, 0f);
		barHolder.localPosition = _barHolderStartPosition + slide + _shakeDir;

		if(_currentBossEnemy!=null)
		{
			// Any change flashes, damage or healing. The stored value is refreshed every frame, so
			// one change flashes once.
			if(_lastEnemyHealth!=_currentBossEnemy.currentHealth)
			{
				FlashBar();
			}
			_lastEnemyHealth = _currentBossEnemy.currentHealth;
		}

	}

	public void Test()
    {
		SetEnemy(Enemy._lastBossEnemySpawned);
		isActive = true;

	}
	
    public void SetEnemy(Enemy newEnemy)
	{
		_currentBossEnemy = newEnemy;
		if(_currentBossEnemy!=null)
		{
			_currentBossEnemy.bossUI = this;
			nameText.text = _currentBossEnemy.enemyNameText;
			_avatarMat = _currentBossEnemy.GetUISprite();
			avatarRenderer.material = _avatarMat;
			// Seeding the last health here keeps a new boss from flashing on its first frame.
			_lastEnemyHealth = _currentBossEnemy.currentHealth;

			_barMat = _currentBossEnemy.GetUIBarMaterial();
			barRenderer.material = _barMat;
		}
	}
	public void SetActive(bool active, bool animate)
	{

		if(animate)
        {
			
			barHolder.localPosition = barHolder.localPosition + Vector3.up * 1.33f;
			Vector3 targetPos = _barHolderStartPosition + new Vector3(0f, -((1.33f * 0.5f) + 0.13323f), 0f);
			Vector3 startPos = _barHolderStartPosition ;
			float target = (active) ? 0f : (1.33f * 0.5f) + 0.13323f;
			float startTarget = (!active) ? 0f : (1.33f * 0.5f) + 0.13323f;
			if(!active)
            {
				Vector3 tempTarget = targetPos;
				targetPos = startPos;
				startPos = tempTarget;
            }
			Vector3 currentTargetPos = Vector3.Lerp(targetPos, startPos, target);
			// Moves a frame-time-scaled fraction of the way, e.g. about 17% of the remaining
			// distance at 60 fps.
			barHolder.localPosition = Vector3.Lerp(barHolder.localPosition, currentTargetPos, Time.deltaTime * 10f);
		}
		else
        {
			barHolder.localPosition = _barHolderStartPosition;
		}
	}

	public void Shake ()
	{
		// Kicks the shake spring in a random direction of length up to 0.2, and Update reads the
		// result as the bar offset.
		_shakeSpring.AddForce(Random.insideUnitSphere * 0.2f);
	}
	public void SetFlashAmount (float t)
	{
		_flashSpring.SetValue(t);
	}

	public void SetBarAmount (float t)
	{
		_barSpring.springConstant = Time.deltaTime * 10f;
		_barSpring.SetValue(t);
	}
	public void FlashBar ()
	{
		_flashSpring.springConstant = Time.deltaTime * 10f;
		_flashSpring.AddForce(5f);
	}
}
