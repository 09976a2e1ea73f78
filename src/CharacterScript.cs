/*
 * Controls the player character during a run. Update reads keyboard and touch input, moves the
 * Rigidbody2D with speed and jump scaled by attribute levels, drains a health timer shown as a
 * cropped life bar sprite, and plays step and landing sounds. Deadly collisions and triggers call
 * Die, a flag trigger calls GameManager.GameOver, and ResetRun restores per-run state before the
 * next attempt. Lasting progress (crystals, attribute levels, run count, record height, total
 * time) sits in public fields that BuyAtt changes and passes to StorageSystem.Save. Awake sets the
 * static Instance, which other scripts such as Crystal read.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Random = UnityEngine.Random;

public class CharacterScript : MonoBehaviour
{
	
	
	#region Variables
	
	public static CharacterScript Instance = null;
	
	/// <summary>
	/// Crystal price per attribute: the row is the attribute index and the column is its current
	/// level 0 to 4, so row 0 at level 2 costs 9.
	/// </summary>
	public static int[,] attCosts = {
		{ 3, 6, 9, 12, 3 },
		{ 2, 4, 6, 8, 2 },
		{ 2, 4, 6, 8, 2 },
		{ 1, 2, 4, 6, 1 }
	};
	
	#region Public
	
	public float healthTime;
	
	public bool isAlive = true;
	private bool grounded = false;
	
	public int crystalsInThisRun;
	public int MaxH;
	public int H;
	
	public bool gameOver;
	public int magnet;
	
	public bool isSafe;
	
	public int crystals;
	public int[] attLevel = new int[4];
	
	public int nRuns;
	
	public int recordHeight;
	
	public float totalTime;
	
	#endregion
	
	#region Private
	
	private Animator animator;
	private Transform groundCheck;
	private SpriteRenderer lifebar;
	private Texture2D lifebarTexture;
	private Transform buffs;
	
	private float groundCheckOffset;
	private float healAmount = 20;
	
	private bool facingRight = true;
	private bool jump = false;
	private float hInput = 0;
	
	private float hInputDeadZone = 0.1f;
	
	[HideInInspector]
	public float deathTime;
	
	private int buffOrder = 0;
	
	private Rect leftTouchPad 	= new Rect (0, 0, 0.15f, 0.5f);
	private Rect rightTouchPad 	= new Rect (0.15f, 0, 0.35f, 0.5f);
	private Rect jumpTouchPad 	= new Rect (0.5f, 0, 0.5f, 0.5f);
	
	private Color lifeBarNormalColor 	= new Color32(134, 236, 6, 255);
	private Color lifeBarSafeColor 		= new Color32(246, 213, 2, 255);
	
	private List<GameObject>[] buffIcons =
	{
		new List<GameObject>(),
		new List<GameObject>(),
		new List<GameObject>()
	};
	
	private float buffSeparator = 0.25f;
	private float buffGroupSeparator = 0.8f;
	
	#endregion
	
	#endregion
	
	#region Properties
	
	private float maxSpeed
	{
		// For example, a Speed level of 2 gives 2.5 + 1.2 = 3.7.
		get { return 2.5f + 0.6f * attLevel[Att.Speed]; }
	}
		
	private float JumpSpeed
	{
		get { return 5.2f + 0.7f * attLevel[Att.Jump]; }
	}
	
	/// <summary>
	/// Velocity change added per Update call while input is held, chosen by the Spike level; any
	/// level above 5 gives 1.
	/// </summary>
	private float acceleration
	{
		get
		{
			switch (attLevel[Att.Spike])
			{
			case 0: return 0.1f;
			case 1: return 0.14f;
			case 2: return 0.19f;
			case 3: return 0.25f;
			case 4: return 0.35f;
			case 5: return 0.50f;
			default: return 1;
			}
		}
	}
	
	private float deceleration
	{
		// At Spike level 0 this is 0.05, which UpdateSpeedX also uses as the threshold for
		// snapping to a stop.
		get { return acceleration - 0.05f; }
	}
	
	private float maxHealthTime
	{
		get
		{
			// Seconds of health a full bar holds, chosen by the Coat level.
			switch (attLevel[Att.Coat])
			{
				case 0: return 40;
				case 1: return 80;
				case 2: return 130;
				case 3: return 190;
				case 4: return 260;
				case 5: return 300;
				default: return 1000;
			}
		}
	}
	
	#endregion
	
	#region Messages
	
	void Awake()
	{
		Instance = this;
		
		animator = GetComponent<Animator>();
		groundCheck = transform.Find("GroundCheck");

		// Each ground ray ends a quarter of the sprite's width to either side of GroundCheck.
		groundCheckOffset = gameObject.GetComponent<Renderer>().bounds.size.x / 4;
		
		lifebar = GameObject.Find("front").GetComponent<SpriteRenderer>();
		lifebarTexture = lifebar.sprite.texture;
		lifebar.transform.localPosition = new Vector3(-2.03f, lifebar.transform.localPosition.y, 0);
		
		buffs = GameObject.Find("Buffs").transform;
		
	}
	
	#endregion
	
	#region Methods
	
	/// <summary>
	/// Starts a new attempt by refilling health to maxHealthTime, turning the character to face
	/// right and clearing all buff icons and the magnet. The revive trigger fires only when the
	/// character was dead.
	/// </summary>
	public void ResetRun()
	{
		nRuns ++;
		
		gameOver = false;
		healthTime = maxHealthTime;
		
		MaxH = 0;
		isSafe = false;
		magnet = 0;
		// Update counts this down to 0 while the character is dead.
		deathTime = 1f;
		
		if (!facingRight)
			Flip();
		
		if (!isAlive)
			animator.SetTrigger("revive");
		
		isAlive = true;
		
		crystalsInThisRun = 0;
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		
		buffOrder = 0;
		foreach (Transform t in buffs)
		{
			Destroy(t.gameObject);
		}
		
		buffIcons = new List<GameObject>[]
		{
			new List<GameObject>(),
			new List<GameObject>(),
			new List<GameObject>()
		};
		
		if (lifebar != null)
		{
			lifebar.sprite = Sprite.Create(lifebarTexture,
				new Rect(0,
					0,
					lifebarTexture.width * Mathf.Clamp01(healthTime / maxHealthTime),
					lifebarTexture.height
				),
				new Vector2(0, 0.5f)
			);
		}
	}
	
	void Update()
	{
		
		// While loading, paused or in the tutorial, nothing advances, including the health timer.
		if (GameManager.Instance.loadingScreen.activeInHierarchy == true ||
		    GameManager.Instance.pauseScreen.activeInHierarchy == true ||
		    TutorialPlay.IsActive)
			return;
		
		// Once dead or finished, horizontal motion and input are zeroed but gravity still acts on
		// y.
		if (gameOver || !isAlive)
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);

			hInput = 0;
			
			UpdateAnimation();
			
			Audio.StopSteps();
			
			if (!isAlive)
			{
				deathTime -= Time.deltaTime;
				if (deathTime < 0)
					deathTime = 0;
			}
			
			return;
		}
		
		// Time outside the safe state is the only time added to the running total.
		if (!isSafe)
		{
			totalTime += Time.deltaTime;
		}
		
		// decréscimo da barra de vida do character
		
		UpdateColdDamage();
		
		// grounded
		
		bool wasGround = grounded;
		
		// Grounded if either ray from the body to a point left or right of GroundCheck hits the
		// colliders layer.
		grounded = 
			Physics2D.Linecast (transform.position, groundCheck.position + new Vector3(groundCheckOffset, 0), 1 << LayerMask.NameToLayer(BlockManager.Instance.CollidersLayerName)) ||
			Physics2D.Linecast (transform.position, groundCheck.position + new Vector3(-groundCheckOffset, 0), 1 << LayerMask.NameToLayer(BlockManager.Instance.CollidersLayerName));
		
		// The landing sound plays only on the frame grounded turns from false to true.
		if (!wasGround && grounded)
			Audio.PlaySFX("JumpFall");
		
		// pegar input
		
		GetInput();
		
		// atualizar speedX
		
		float speedX = UpdateSpeedX();
		
		// atualizar audio
		if (speedX == 0 || !grounded)
			Audio.StopSteps();
		else
			Audio.PlaySteps(Mathf.Clamp(attLevel[Att.Spike], 0, 3));
		
		// atualizar speed
		
		GetComponent<Rigidbody2D>().velocity = new Vector2(
			speedX > maxSpeed ? maxSpeed :
			speedX < -maxSpeed ? -maxSpeed :
			speedX,
			(!grounded &&
			   GetComponent<Rigidbody2D>().velocity.y > 0 &&
			   (TouchInput.IsMobile ? 
			     TouchInput.Check(jumpTouchPad, TouchPhase.Ended) :
			     Input.GetButtonUp("Jump"))
		   ) ? 0 : (jump ? JumpSpeed : GetComponent<Rigidbody2D>().velocity.y)
		);
		
		// The velocity set above clamps x to ±maxSpeed. It sets y to 0 when the jump is released
		// while rising in the air, which cuts the jump short, to JumpSpeed on a fresh jump, and
		// otherwise leaves it unchanged. Falling speed is then capped at 20.
		if (GetComponent<Rigidbody2D>().velocity.y < -20)
			GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, -20);
		
		// Clearing the flag makes each jump press apply once.
		jump = false;
	
		// flip
	
		if ((hInput > 0 && !facingRight) || (hInput < 0 && facingRight))
			Flip();
		
		// atualizar animação

		UpdateAnimation();
		
	}
	
	/// <summary>
	/// Adds acceleration toward the input direction. With input inside the dead zone it moves the
	/// speed toward zero by deceleration. For example, at Spike level 0 with no input, 0.12 becomes
	/// 0.07, and the next frame 0.02 snaps to 0.
	/// </summary>
	public float UpdateSpeedX()
	{
		float speedX = GetComponent<Rigidbody2D>().velocity.x +
			(Mathf.Abs(hInput) > hInputDeadZone ?
				(hInput > 0 ? acceleration : -acceleration) :
				(GetComponent<Rigidbody2D>().velocity.x > 0 ? -deceleration:
				 (GetComponent<Rigidbody2D>().velocity.x < 0 ? deceleration : 0)));
		
		return Mathf.Abs(speedX) < deceleration ? 0 : speedX;
	}
	
	public void UpdateColdDamage()
	{
		// Health drains only outside the safe state. Once healthTime reaches 0 while alive, Die
		// runs.
		if (!isSafe)
			healthTime -= Time.deltaTime;
		
		// Atualizando Barra de Vida
		
		if (lifebar != null)
		{
			// Crops the bar texture to the remaining fraction, e.g. 20 of 40 seconds shows half
			// its width. The sprite it replaces, made by ResetRun or the last frame, is destroyed.
			Destroy(lifebar.sprite);
			lifebar.sprite = Sprite.Create(lifebarTexture,
				new Rect(0,
					0,
					lifebarTexture.width * Mathf.Clamp01(healthTime / maxHealthTime),
					lifebarTexture.height
				),
				new Vector2(0, 0.5f)
			);
		}
		
		// Verificando morte por congelamento
		
		if (healthTime <= 0 && this.isAlive)
			Die();
		
	}
	
	void GetInput()
	{
		// Keyboard axis and touch direction add up, so hInput can reach 2 in magnitude.
		hInput = Input.GetAxis("Horizontal") + GetTouchInput();
		
		// Jumps start only while grounded, on the press frame from either the keyboard or the jump
		// pad.
		if (grounded && Input.GetButtonDown("Jump"))
		{
			Audio.PlaySFX("JumpJump");
			jump = true;
		}
		
		if (grounded && TouchInput.Check(jumpTouchPad, TouchPhase.Began))
		{
			Audio.PlaySFX("JumpJump");
			jump = true;
		}
	}
	
	int GetTouchInput()
	{
		// The right pad is checked first, so it wins when both report a touch.
		if (TouchInput.Check(rightTouchPad))
			return 1;
		
		if (TouchInput.Check(leftTouchPad))
			return -1;
		
		return 0;
	}
	
	void UpdateAnimation()
	{
		// The animator gets input scaled by 10 and truncated, so 0.55 becomes 5.
		animator.SetInteger("speedX", (int)(10 * hInput));
		animator.SetInteger("speedY", (int)GetComponent<Rigidbody2D>().velocity.y);
	}
	
	void Flip()
	{
		facingRight = !facingRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}
	
	public void Die()
	{
		// In debug mode the character cannot die.
		if (GameManager.isDebug)
			return;
		
		AnalyticsManager.EventHit(BlockManager.Instance.currentLevel.ToString(), "Morreu no nível");
		AnalyticsManager.EventHit(BlockManager.Instance.blocksCount.ToString(), "Morreu no bloco");
		
		Audio.StopBGM();
		Audio.PlaySFX("Die");
		
		hInput = 0;
		
		isAlive = false;
		
		SafeHouse.GameObject.GetComponent<SafeHouse>().menu.SetActive(false);
		SafeHouse.GameObject.GetComponent<SafeHouse>().tutorial.SetActive(false);
		
		animator.SetTrigger("death");
		animator.SetInteger("speedX", 0);
		animator.SetInteger("speedY", 0);
		GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
	}
	
	void OnCollisionEnter2D(Collision2D other)
	{
		// Matching is by object name, so any collider whose name contains the word triggers it.
		// The isAlive check keeps Die from running twice.
		if (other.gameObject.name.Contains("Death") && isAlive)
			Die();
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.name.Contains("Geyser") && this.isAlive)
			Die();
		
		// The gameOver check makes the flag end the run only once.
		if (this.isAlive && !this.gameOver && other.gameObject.name.Contains("Flag"))
		{
			gameOver = true;
			GameManager.Instance.GameOver();
		}
	}
	
	/// <summary>
	/// Refuses the purchase at level 5 or when crystals are short. A negative level costs nothing.
	/// For example, with 10 crystals, attribute 1 at level 1 costs 4, which leaves 6 crystals and
	/// level 2.
	/// </summary>
	public bool BuyAtt(int att)
	{
		// Atributo máximo atingido?
		if (this.attLevel[att] >= 5)
			return false;
		
		// Conta crystais necessários
		int n = this.attLevel[att] < 0 ? 0 : attCosts[att, attLevel[att]];
		
		// Crystais disponíveis?
		if (this.crystals < n)
			return false;
		
		// Compra permitida
		this.crystals -= n;
		this.attLevel[att] = Mathf.Clamp(this.attLevel[att] + 1, 0, 5);
		
		// Progress is saved after each successful purchase.
		StorageSystem.Save(this);
		
		return true;
	}
	
	/// <summary>
	/// x is 0 to heal, 1 to call AddLevel(-1) or 2 to widen the crystal magnet radius by 2. Each
	/// call also adds an icon to that group.
	/// </summary>
	public void Buff(int x)
	{
		
		switch (x)
		{
		case 0:
			healthTime += healAmount;
			if (healthTime > maxHealthTime)
				healthTime = maxHealthTime;
			break;
		
		case 1:
			BlockManager.Instance.AddLevel(-1);
			break;

		case 2:
			magnet += 2;
			break;
		}
		
		GameObject buff = new GameObject("buff");
		SpriteRenderer r = buff.AddComponent<SpriteRenderer>();
		// The icon sprite is picked by x from the SafeHouse resource folder.
		r.sprite = Resources.Load<Sprite>("Sprites/Play/SafeHouse/sh_" + (x == 0 ? "cura" : (x == 1 ? "mapa" : "ima")) + "On");
		r.sortingLayerName = "UI";
		r.sortingOrder = buffOrder ++;
		
		buffIcons[x].Add(buff);
		
		buff.transform.parent = buffs;
		buff.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		
		float posX = 0;
		
		// Lays out the icons group by group, 0.25 apart within a group. A gap of 0.8 is added
		// before group 1 when group 0 has icons, and before group 2 when group 1 has icons. For
		// example, with two heals and one magnet, the icons sit at 0, 0.25 and 1.05.
		for (int j = 0; j < 3; j ++)
		{
			
			if (j == 1 && buffIcons[0].Count > 0)
				posX += buffGroupSeparator;
			
			if (j == 2 && buffIcons[1].Count > 0)
				posX += buffGroupSeparator;
			
			if (buffIcons[j].Count > 0)
				posX -= buffSeparator;

			for (int i = 0; i < buffIcons[j].Count; i ++)
			{
				buffIcons[j][i].transform.localPosition = new Vector3(posX += buffSeparator, 0, 0);
			}
		}
		
	}
	
	public int GetBuffCount()
	{
		return buffs.childCount;
	}
	
	public void CalculateMaxH()
	{
		int past = MaxH;
		
		MaxH = 0;
		
		// Replaces MaxH with the sum of MaxH draws of 7 to 10, so 3 becomes between 21 and 30. A
		// MaxH of 0 stays 0.
		for (int i = 0; i < past; i ++)
			MaxH += Random.Range(7, 11);
		
	}
	
	public void UpdateRecordHeight()
	{
		recordHeight = Mathf.Max(recordHeight, MaxH);
	}
	
	public void ChangeLifeBarColor()
	{
		// Callers need to run this after changing isSafe, because the color does not follow it
		// automatically.
		lifebar.color = this.isSafe ? lifeBarSafeColor : lifeBarNormalColor;
	}
	
	#endregion

}
