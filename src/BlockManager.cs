/*
 * Assembles a climb from tile map blocks loaded from text resources, with only two blocks, block0
 * and block1, active side by side. PreLoad runs once as a coroutine to create the shared
 * singleton, a persistent parent object, the start and final blocks, two underground fillers and a
 * per-level pool of map texts. LoadAvaliableBlock draws those texts without repeats until a
 * level's pool empties and builds inactive maps into Blocks, which GetRandomBlock later takes
 * from. CheckNextBlockGeneration is polled with the character; once it passes block1's middle,
 * GenerateNextBlock shifts block1 into block0, places a new block to the right aligned by
 * raycasts, and resets the old block0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BlockManager {

	/// <summary>
	/// Assigned by PreLoad; every static method here reads it, so PreLoad must run first.
	/// </summary>
	public static BlockManager Instance; // Singleton

	public string CollidersLayerName = "Colliders";	
	public string CrystalsLayerName = "Crystals";
	public string StarsLayerName = "Stars";
	public string GeysersLayerName = "Geysers";
	public string DeathLayerName = "Death";
	
	private Material defaultMaterial;
	public X_UniTMX.Map block0, block1;
	private X_UniTMX.Map blockStart, blockFinal;
	private X_UniTMX.Map underground0, underground1;

	/// <summary>
	/// Per level, map texts not yet drawn in the current cycle; indexed by level like UsedTexts and
	/// Blocks.
	/// </summary>
	private List<List<TextAsset>> Texts = new List<List<TextAsset>>(); // The Res. Avaliable Array
	/// <summary>
	/// Per level, texts already drawn; they flow back into Texts once Texts empties.
	/// </summary>
	private List<List<TextAsset>> UsedTexts = new List<List<TextAsset>>(); // The used textAssets
	/// <summary>
	/// Per level, built but inactive maps waiting for GetRandomBlock; the 7 is only a capacity, and
	/// the inner lists are added in PreLoad.
	/// </summary>
	private List<List<X_UniTMX.Map>> Blocks = new List<List<X_UniTMX.Map>> (7); //Stores the generated blocks	
	private string parentName = "BlockManager";
	
	public GameObject parent;
	/// <summary>
	/// Counts finished PreLoad steps; each step yields the count before its own increment, so the
	/// yields run 0, 1, 2 and on.
	/// </summary>
	public int blocksloaded;
	public float BlockPixelWidth;
	public float BlockPixelHeight;
	public int metersPerBlock = 10;
	private int blocksPerLevel =3;
	private int nLevels = 7;
	public int blocksCount = 0;
	public int currentLevel = 0;
	/// <summary>
	/// Highest level drawn this run; ReloadBlocks refills pools from level 0 up to it.
	/// </summary>
	public int maxLevelThisRun = 6;

	private GameObject prefabGeyser;

	public BlockManager(){}
	
	/// <summary>
	/// With the defaults, 3 blocks per level times 7 levels times 10 meters gives 210.
	/// </summary>
	public int MountainHeight {
		get {
			return blocksPerLevel*nLevels*metersPerBlock;
		}
	}

	/// <summary>
	/// Starts a run from the start block; needs PreLoad finished and a non-empty level 0 pool.
	/// </summary>
	public void ResetRun(){
		currentLevel = 0;
		blocksCount = 0;
		maxLevelThisRun = 0;
		block0 = null;
		block1 = null;

		block1 = blockStart;
		block1.GameObject.SetActive (true);
		// GenerateNextBlock shifts this block into block0, so the first random block lands at x =
		// 1000 plus one block width.
		block1.GameObject.transform.position = new Vector3 (1000, 0, 0);

		GenerateNextBlock (0);
	}

	public static IEnumerator PreLoad(GameObject prefabGeyser){
		// The parent object lives on across scenes, so a second preload finds it and keeps the
		// manager already loaded.
		if (Instance != null && GameObject.Find (Instance.parentName))
			yield break;
		// A fresh instance restarts every counter and pool; an earlier instance whose parent is
		// gone is dropped.
		Instance = new BlockManager ();

		Instance.parent = new GameObject (Instance.parentName);
		GameObject.DontDestroyOnLoad (Instance.parent);

		Instance.blocksloaded++;
		yield return Instance.blocksloaded - 1;

		AnalyticsManager.Init();
		Instance.prefabGeyser = prefabGeyser;
		Instance.blocksloaded++;
		yield return Instance.blocksloaded - 1;

		SafeHouse.Init (Instance.parent);
		Instance.blocksloaded++;
		yield return Instance.blocksloaded - 1;

		// Generate the default defaults
		Instance.defaultMaterial = Resources.Load<Material>("Materials/DefaultSpriteMaterial");
		Instance.blocksloaded++;
		yield return Instance.blocksloaded - 1;

		// Two copies of the same underground map, so one can sit below each visible block.
		Instance.underground0 = new X_UniTMX.Map(Resources.Load<TextAsset>("Blocks/underground"), true, "Blocks", Instance.parent, Instance.defaultMaterial);
		Instance.underground0.GameObject.transform.parent = Instance.parent.transform;
		Instance.blocksloaded++;
		yield return Instance.blocksloaded - 1;
		
		Instance.underground1 = new X_UniTMX.Map(Resources.Load<TextAsset>("Blocks/underground"), true, "Blocks", Instance.parent, Instance.defaultMaterial);
		Instance.underground1.GameObject.transform.parent = Instance.parent.transform;
		Instance.blocksloaded++;
		yield return Instance.blocksloaded - 1;

		// Every LoadBlock call overwrites BlockPixelWidth and BlockPixelHeight, so the most
		// recently loaded map sets them.
		Instance.blockStart = Instance.LoadBlock(Resources.Load<TextAsset>("Blocks/FirstAndLast/a"));
		Instance.blockStart.GameObject.SetActive (false);
		Instance.blocksloaded++;
		yield return Instance.blocksloaded - 1;

		// LoadBlock adds a flag to a text named "b", and ResetBlock keeps objects named "a" or "b"
		// instead of destroying them.
		Instance.blockFinal = Instance.LoadBlock(Resources.Load<TextAsset>("Blocks/FirstAndLast/b"));
		Instance.blockFinal.GameObject.SetActive (false);
		Instance.blocksloaded++;
		yield return Instance.blocksloaded - 1;

		// Level pools of built maps start empty here and are filled later by LoadAvaliableBlock;
		// with 7 levels this loop yields steps 8 through 14.
		for (int i = 0; i < Instance.nLevels; ++i) {			
			Instance.Blocks.Add(new List<X_UniTMX.Map>());
			Instance.Texts.Add(new List<TextAsset>(Resources.LoadAll<TextAsset>("Blocks/"+i)));
			Instance.UsedTexts.Add(new List<TextAsset>());

			Instance.blocksloaded++;
			yield return Instance.blocksloaded - 1;
		}
	}		
	
	/// <summary>
	/// Resets the start, final and current blocks, then tops up each level pool through
	/// maxLevelThisRun to blocksPerLevel maps, yielding to spread the work over frames.
	/// </summary>
	public static IEnumerator ReloadBlocks(){
		
		yield return 1;
		Instance.ResetBlock (Instance.blockStart);
		Instance.ResetBlock (Instance.blockFinal);

		Instance.ResetBlock (Instance.block0);
		Instance.ResetBlock (Instance.block1);
		
		yield return 1;
		for(int i = 0; i <= Instance.maxLevelThisRun; ++i){
			// Hack - Safehouse gets extra reset
			SafeHouse.Reset(null);

			// Each LoadAvaliableBlock call adds one map, so this stops at exactly blocksPerLevel.
			while(Instance.Blocks[i].Count < Instance.blocksPerLevel){				
				yield return LoadAvaliableBlock(i);
			}
		}
		
	}
	
	/// <summary>
	/// Loads blocksPerLevel maps split by progress within the current level: with blocksCount 7,
	/// reduced is 1, so two come from currentLevel and one from the next level, both clamped to the
	/// last level.
	/// </summary>
	public static IEnumerator LoadMoreBlocksForMap(){
		int reducedBlocksCount = Instance.blocksCount % Instance.blocksPerLevel;
		for (int i = 0; i < Instance.blocksPerLevel - reducedBlocksCount; i++) {
			yield return LoadAvaliableBlock(Mathf.Clamp(Instance.currentLevel, 0, Instance.nLevels-1));
		}
		for (int i = 0; i < reducedBlocksCount; i++) {
			yield return LoadAvaliableBlock(Mathf.Clamp(Instance.currentLevel + 1, 0, Instance.nLevels-1));
		}
	}
	
	/// <summary>
	/// Always returns 0 so coroutines can yield it; the level's Texts list must hold at least one
	/// text.
	/// </summary>
	public static int LoadAvaliableBlock(int level){
		
		//Selects a random one out of the avaliable ones for this level
		TextAsset textAsset = Instance.Texts[level][(int)(Random.value * Instance.Texts[level].Count)];			

		//Moves it to the used
		Instance.Texts[level].Remove(textAsset);
		// The drawn text joins UsedTexts only after this refill, so it cannot be drawn again
		// straight away: with texts A, B, C, drawing C empties the pool, A and B return, and C
		// waits for the next cycle.
		if(Instance.Texts[level].Count == 0){				
			Instance.Texts[level].AddRange(Instance.UsedTexts[level]);
			Instance.UsedTexts[level].Clear();
		}
		Instance.UsedTexts [level].Add (textAsset);			
		
		//Loads the block (Not in the scene and pushes it to the block storage)
		X_UniTMX.Map block = Instance.LoadBlock(textAsset);
		// The map stays hidden until GetRandomBlock hands it to GenerateNextBlock.
		block.GameObject.SetActive (false);			
		Instance.Blocks[level].Add(block);			
		
		return 0;
	}

	public void CheckNextBlockGeneration(GameObject character){			
		CharacterScript cs = character.GetComponent<CharacterScript> ();
		cs.H = blocksCount;
		// H is the block count, and MaxH keeps the largest H seen, capped at 210 / 10 = 21.
		cs.MaxH = Mathf.Max (cs.MaxH, Mathf.Min (cs.H, MountainHeight / metersPerBlock));

		if(block1 == blockFinal){			
			return;	
		}

		// A block's position is its left edge, so adding half the width triggers once the
		// character passes block1's middle.
		if (character.transform.position.x > block1.GameObject.transform.position.x + BlockPixelWidth/2f) {
			// With 3 blocks per level, this holds from blocksCount 21 onward, and passing nLevels
			// selects the final block.
			if (blocksCount/blocksPerLevel >= nLevels) {
				GenerateNextBlock (nLevels);
			} else {				
				GenerateNextBlock(currentLevel);
			}
		}
	}

	private void GenerateNextBlock(int level){

		ResetBlock (block0);

		// Every third count raises currentLevel, but the level argument was read before this, so
		// the rise applies from the next call.
		blocksCount++;
		if (blocksCount % blocksPerLevel == 0)
			AddLevel ();

		block0 = block1;
		block1 = (level == nLevels)? blockFinal : GetRandomBlock(level);
		block1.GameObject.SetActive(true);
		// Placing block1 at the origin first gives the second raycast a known starting point at
		// block1's left edge.
		block1.GameObject.transform.position = new Vector3 (0, 0, 0);

		//Align Map
		float rightPos = GetLeftPos() + BlockPixelWidth;
		// Rays cast down just inside block0's right edge and block1's left edge onto the Colliders
		// layer; with hits at y -3 and -5, block1 moves up 2 so both ground surfaces meet.
		RaycastHit2D hit0 = Physics2D.Raycast (new Vector2(rightPos - 0.2f, block0.GameObject.transform.position.y), -Vector2.up, BlockPixelWidth, 1 << LayerMask.NameToLayer(CollidersLayerName));
		RaycastHit2D hit1 = Physics2D.Raycast (block1.GameObject.transform.position + 0.2f * Vector3.right,  -Vector2.up, BlockPixelWidth, 1 << LayerMask.NameToLayer(CollidersLayerName));
		block1.GameObject.transform.position = new Vector3 (rightPos, hit0.point.y - hit1.point.y, 0);	
		// Each underground map sits one block width below its visible block.
		underground0.GameObject.transform.position = block0.GameObject.transform.position + new Vector3(0, -BlockPixelWidth, 0);
		underground1.GameObject.transform.position = block1.GameObject.transform.position + new Vector3(0, -BlockPixelWidth, 0);		
		SafeHouse.CheckCreate(block1);
	}

	public void AddLevel(int add = 1){
		currentLevel+=add;		
	}

	private X_UniTMX.Map GetRandomBlock(int level){				
		// Clamping lets callers pass nLevels or higher without going out of range; the pool must
		// be non-empty, as LoadAvaliableBlock and ReloadBlocks keep it.
		level = Mathf.Clamp (level, 0, nLevels - 1);

		if (maxLevelThisRun < level)
			maxLevelThisRun = level;
			
		//Gets and removes an avaliable block for this level
		X_UniTMX.Map block = Blocks[level][UnityEngine.Random.Range(0, Blocks[level].Count)];
		Blocks[level].Remove(block);
		
		return block;
	}

	/// <summary>
	/// Unlike the TextAsset overload, this one never adds a flag.
	/// </summary>
	private X_UniTMX.Map LoadBlock(string text, string mapName){
		X_UniTMX.Map block = new X_UniTMX.Map(text, mapName, "Blocks", true, parent, defaultMaterial);
		BlockPixelWidth = block.PixelWidth;
		BlockPixelHeight = block.PixelHeight;

		GenerateColliders (block);
		GenerateDeathColliders (block);
		GenerateCrystals (block);
		GenerateStars (block);
		GenerateGeysers (block);		
		GenerateSafeHouseSlot (block);
		
		return block;
	}

	private X_UniTMX.Map LoadBlock(TextAsset textAsset){
		X_UniTMX.Map block = new X_UniTMX.Map (textAsset, true, "Blocks", parent, defaultMaterial);
		BlockPixelWidth = block.PixelWidth;
		BlockPixelHeight = block.PixelHeight;
		
		GenerateColliders (block);
		GenerateDeathColliders (block);
		GenerateCrystals (block);
		GenerateStars (block);
		GenerateGeysers (block);		
		GenerateSafeHouseSlot (block);	

		if(textAsset.name == "b")
			GenerateFlag(block);		
		
		return block;
	}
	
	/// <summary>
	/// One collider per map object, each on the Colliders physics layer, grouped under a
	/// "Colliders" child and numbered in order.
	/// </summary>
	private void GenerateColliders(X_UniTMX.Map block){
		X_UniTMX.MapObjectLayer layer = (X_UniTMX.MapObjectLayer) block.GetLayer (CollidersLayerName);
		if (layer == null)
			return;
		
		int current = 0;
		foreach(X_UniTMX.MapObject obj in layer.Objects){	
			GameObject collider = block.GenerateCollider(obj, false, true);
			collider.layer = LayerMask.NameToLayer(CollidersLayerName);
			collider.transform.parent = GetChild(block, CollidersLayerName);
			collider.name = "Collider" + current++;
		}		
	}

	/// <summary>
	/// These go under a separate "DeathColliders" child but share the Colliders physics layer, so
	/// the alignment raycasts also hit them.
	/// </summary>
	private void GenerateDeathColliders(X_UniTMX.Map block){
		X_UniTMX.MapObjectLayer layer = (X_UniTMX.MapObjectLayer) block.GetLayer (DeathLayerName);
		if (layer == null)
			return;
		
		int current = 0;
		foreach(X_UniTMX.MapObject obj in layer.Objects){	
			GameObject collider = block.GenerateCollider(obj, false, true);
			collider.layer = LayerMask.NameToLayer(CollidersLayerName);
			collider.transform.parent = GetChild(block, "DeathColliders");
			collider.name = "DeathCollider" + current++;
		}		
	}

	private void GenerateCrystals(X_UniTMX.Map block){
		X_UniTMX.MapObjectLayer layer = (X_UniTMX.MapObjectLayer) block.GetLayer (CrystalsLayerName);
		if (layer == null)
			return;
				
		int current = 0;
		foreach(X_UniTMX.MapObject obj in layer.Objects){			
			GameObject crystal = Object.Instantiate(Resources.Load("Prefabs/Crystal")) as GameObject;
			crystal.transform.parent = GetChild(block, CrystalsLayerName);
			// Tiled y grows downward, so the object's center y is negated.
			crystal.transform.localPosition = new Vector2(obj.Bounds.center.x, -obj.Bounds.center.y);
			crystal.name = "Crystal" + current++;
			crystal.renderer.sortingOrder = -1;
		}
	}
	
	private void GenerateStars(X_UniTMX.Map block){
		X_UniTMX.MapObjectLayer layer = (X_UniTMX.MapObjectLayer) block.GetLayer (StarsLayerName);
		if (layer == null)
			return;
		
		// A star already recorded in StorageSystem is not spawned again; naming the object after
		// the map object keeps that lookup key.
		foreach(X_UniTMX.MapObject obj in layer.Objects){			
			if(StorageSystem.HasStar(obj.Name))
				continue;
			GameObject star = Object.Instantiate(Resources.Load("Prefabs/Star")) as GameObject;
			star.transform.parent = GetChild(block, StarsLayerName);
			star.transform.localPosition = new Vector2(obj.Bounds.center.x, -(obj.Bounds.center.y) + 0.3f);
			star.name = obj.Name;
			star.renderer.sortingOrder = -1;
		}
	}
	
	private void GenerateGeysers(X_UniTMX.Map block){
		X_UniTMX.MapObjectLayer layer = (X_UniTMX.MapObjectLayer) block.GetLayer (GeysersLayerName);
		if (layer == null)
			return;
		
		int current = 0;
		foreach(X_UniTMX.MapObject obj in layer.Objects){	
			GameObject geyser = Object.Instantiate(prefabGeyser) as GameObject;	
			// Position is set in world space before parenting, and assigning transform.parent
			// keeps that world position, unlike crystals and stars, which set localPosition after
			// parenting.
			geyser.transform.position = new Vector2(obj.Bounds.center.x, -obj.Bounds.center.y + 0.45f);
			geyser.transform.parent = GetChild(block, GeysersLayerName);
			geyser.name = "Geyser" + current++;
		}
	}

	private void GenerateFlag(X_UniTMX.Map block){
		// Requires a "Flag" layer with at least one object; its tiled position is converted to
		// world space and then offset.
		Vector2 pos = ((X_UniTMX.MapObjectLayer)block.GetLayer ("Flag")).Objects[0].Bounds.position;
		GameObject flag = Object.Instantiate(Resources.Load("Prefabs/Flag")) as GameObject;	
		flag.transform.parent = block.GameObject.transform;
		flag.transform.position = block.TiledPositionToWorldPoint(pos.x,pos.y, 0) + new Vector3(0.583f, 0.45f);
		flag.renderer.sortingOrder = -2;
	}

	private void GenerateSafeHouseSlot(X_UniTMX.Map block){
		X_UniTMX.MapObjectLayer layer = (X_UniTMX.MapObjectLayer) block.GetLayer ("Safehouse");
		if (layer == null)
			return;
		
		// Only the first object is used, and an empty layer leaves shPos unchanged.
		if(layer.Objects.Count > 0)
			block.shPos = layer.Objects [0].Bounds.position;
	}
	
	private Transform GetChild(X_UniTMX.Map block, string childName){
		// The container child is created on first use, so all objects of one kind share it.
		return (block.GameObject.transform.FindChild (childName) ?? CreateChild (block, childName));
	}
	
	private Transform CreateChild(X_UniTMX.Map block, string childName){
		GameObject child = new GameObject (childName);
		child.transform.parent = block.GameObject.transform;
		return child.transform;
	}
	
	/// <summary>
	/// Hides the block and returns it to the origin, then keeps the final block, rebuilds the start
	/// block's crystals, and destroys any other block.
	/// </summary>
	private void ResetBlock(X_UniTMX.Map block){

		if (block == null || !block.GameObject)
			return;

		SafeHouse.Reset (block);
		
		block.GameObject.SetActive (false);
		block.GameObject.transform.position = new Vector3 (0, 0, 0);

		//Should we destroy the block ?
		if (block.GameObject.name == "b") { //end of the block
			return;
		}

		if (block.GameObject.name == "a") { //this is different because it does not get generated
			// With a save present, the start block's crystals are left as they are.
			if(StorageSystem.HasSave())
				return;
			
			// remove crystal
			Transform crystalls = block.GameObject.transform.FindChild(CrystalsLayerName);
			if (crystalls != null)
				GameObject.DestroyImmediate(crystalls.gameObject);

			//regenerate
			GenerateCrystals(block);
			
			return;
		}

		// Destroyed blocks are gone for good, so the pools must be topped up by ReloadBlocks or
		// LoadMoreBlocksForMap.
		GameObject.Destroy (block.GameObject);
	}

	public void RemoveCrystalFromBlockA(){
		Transform crystalls = blockStart.GameObject.transform.FindChild(CrystalsLayerName);
		if(crystalls != null)
			GameObject.DestroyImmediate (crystalls.gameObject);
	}
	
	public float GetLeftPos()  { return block0.GameObject.transform.position.x; }
	/// <summary>
	/// Subtracts one block height from block0's top y to give its bottom edge.
	/// </summary>
	public float GetDownPos () { return block0.GameObject.transform.position.y - BlockPixelHeight; }
	
	
	public void ResetCurrentBlocks(){
		ResetBlock (block0);
		ResetBlock (block1);
	}
}
