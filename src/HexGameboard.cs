/*
 * Runs the hex merge game on top of a HexGrid: Createboard gives every cell a random block and
 * groups equal neighbours, and a tap on a cell in a group of two or more merges the group into the
 * tapped cell and raises its number by one. After a merge or a single-block removal,
 * GameboardPrepareCoroutine drops blocks along the (0, 1, -1) lines, refills the empty cells and
 * regroups, in that order. When no group of two or more is left, the game ends and GameOver gets
 * the points and number from Score. touchBlock keeps taps out while a coroutine runs, and SaveStep
 * stores what RevertCoroutine needs to undo the last merge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class HexGameboard : MonoBehaviour {
    /// <summary>
    /// Raised by RunGameOver with score.Points first and score.Number second.
    /// </summary>
    public Action<int, int> GameOver;
    public TimerController timerController;

    [SerializeField]
    private HexGrid hexGridCreator;

    /// <summary>
    /// Copied from hexGridCreator.radius in Createboard; CheckGravity walks rows from this value
    /// down to its negative.
    /// </summary>
    private int hexRadius;

    [SerializeField]
    private Toggle removeToggle;
    [SerializeField]
    private AnimationCurve randomSpreadCurve;

    [SerializeField]
    private Score score;

    [SerializeField]
    private List<HexItem> grid = new List<HexItem>();
    /// <summary>
    /// Maps cell index to block Number for each cell of the last merged group, as SaveStep filled
    /// it. RevertCoroutine reads only the tapped cell's entry, because every cell of a group has
    /// the same Number.
    /// </summary>
    private Dictionary<int, int> lastPoints = new Dictionary<int, int>();
    /// <summary>
    /// The group list of the last merge. ConnectColors builds new lists rather than changing old
    /// ones, so this still names the merged cells after the board has been regrouped.
    /// </summary>
    private List<HexItem> lastMoveItems = new List<HexItem>();
    private int xGrid = 1;
    private int yGrid = 1;
    /// <summary>
    /// Set while a merge, removal or revert coroutine runs; OnGridClick and OnRevertClick return
    /// early while it is set.
    /// </summary>
    private bool touchBlock;
    private bool isGameOver;
    /// <summary>
    /// Set by SaveStep and cleared by the remove power and by RevertLastStep, so at most one undo
    /// follows each merge.
    /// </summary>
    private bool canRevertMove;
    private bool deleteSquarePowerActive;
    /// <summary>
    /// The tapped cell of the last merge; it kept its block, so RevertCoroutine never treats it as
    /// a hole.
    /// </summary>
    private HexItem lastItem;

    /// <summary>
    /// Static, so it is shared by every board. OnGridClick counts each tap that gets past
    /// touchBlock, even a tap on a lone block or after game over, and GetNewBlockNumber reads the
    /// count.
    /// </summary>
    public static int MoveCount { get; private set; }

    public bool DeleteSquarePowerActive
    {
        get
        {
            return this.deleteSquarePowerActive;
        }

        set
        {
            this.deleteSquarePowerActive = value;
        }
    }

    /// <summary>
    /// Forwarded from score.CompleteTen by the handler that Start adds.
    /// </summary>
    public event Action CompleteTen;

    /// <summary>
    /// Builds a fresh board. MoveCount is zeroed before the spawn loop so GetNewBlockNumber sees
    /// the opening count. ConnectColors runs last because it reads the block of every cell, and it
    /// ends the game at once if no two neighbours match.
    /// </summary>
    public void Createboard()
    {
        if (GameMod.IsTimeAttack) {
            this.timerController.Timeout += this.OnTimeout;
        }
        HexItem[] hexItemGrid= hexGridCreator.Create();

        grid = new List<HexItem>(hexItemGrid);
        this.hexRadius = hexGridCreator.radius;

        MoveCount = 0;
        isGameOver = false;

        for(int i = 0; i < grid.Count; i++)
        {
            // The list position becomes the cell's index, which SaveStep uses as the key in
            // lastPoints.
            grid[i].index = i;           
            grid[i].SpawnRandomSquare(GetNewBlockNumber());
        }

        ConnectColors();
    }

    /// <summary>
    /// Every block is handed back through DestroySquare before Createboard spawns new ones.
    /// </summary>
    public void ReCreateboard() {
        for(int i = 0; i < this.grid.Count; i++) {
            this.grid[i].DestroySquare();
        }
        Createboard();
    }

    /// <summary>
    /// The isGameOver check keeps a timeout that comes after the board has run out of groups from
    /// saving the score a second time.
    /// </summary>
    private void OnTimeout() {
        if (!this.isGameOver) {
            this.RunGameOver();
        }
    }

    void Start () {
        // Re-raises Score's CompleteTen as this board's event; the null check skips the call when
        // nothing is subscribed.
        this.score.CompleteTen += () =>
        {
            if(CompleteTen != null)
            {
                CompleteTen();
            }
        };
	}

    /// <summary>
    /// Visits the cells row by row, with the third component running from hexRadius down to
    /// -hexRadius; CreateGrid sets screen y to -105 times that component, so the lowest row comes
    /// first. Each empty cell pulls in the next blocks along (0, 1, -1), which lowers the third
    /// component, so blocks fall toward the bottom. Animations start only after all moves, so a
    /// block moved more than once slides straight to its last cell. A cell that took a block and
    /// passed it on keeps its flag with no block, and GravityApply just clears that flag.
    /// </summary>
    private void CheckGravity() {
        bool topToBottom = true;
        bool bottomToUp = true;

        int max = this.hexRadius;

        int xMax = 0;
        int xMin = -max;

        if(bottomToUp) {
            xMax = -max;
            xMin = 0;
            // The xMin and xMax stepping matches HexGrid.CreateGrid, so every index built here is
            // in bounds and GetItem finds a cell. Rows whose third component is at least 0 take
            // the first branch and the rest take the second, giving 4, 5, 6, 7, 6, 5 and 4 cells
            // at radius 3.
            for(int i=max; i>=-max; i--) {
                if(xMin <= max) {
                    for (int j = xMin; j >= -max; j--) {
                        int k = -i - j;
                        CubeIndex index = new CubeIndex(j, k, i);
                        HexItem item = this.GetItem(index);
                        if(item.block == null) {
                            this.GravityDropAlongYAxis(index);
                        }
                    }
                } else {
                    for (int j = xMax; j <= max; j++) {
                        int k = -i - j;
                        CubeIndex index = new CubeIndex(k, j, i);
                        HexItem item = this.GetItem(index);
                        if (item.block == null) {
                            this.GravityDropAlongYAxis(index);
                        }
                    }
                }

                xMin++;

                if(xMin > max) {
                    xMax++;
                }
            } 
        }

        for(int i = 0; i < this.grid.Count; i++) {
            if(this.grid[i].NeedGravityApply) {
                this.grid[i].GravityApply();
            }
        }        
    }

    /// <summary>
    /// Finds the first non-empty cell past the hole along the direction. It then shifts that cell
    /// and every cell after it back by the same gap, which keeps their order.
    /// </summary>
    private void GravityDropAlongYAxis(CubeIndex index) {
        CubeIndex direction = new CubeIndex(0, 1, -1);
        CubeIndex nextItemIndex = index + direction;

        // Counts the cells beyond index on this line. Worked case: a hole with three cells above
        // it holding empty, A and B. The scan finds A at l = 1, and the inner loop runs 3 - 1 = 2
        // times, moving A into the hole and B into the cell after it.
        int max = this.hexGridCreator.ItemsAlongDirection(index, direction);
        // When every cell after the hole is empty, the loop ends without a move and FillEmptyGrids
        // later spawns into the hole.
        for(int l = 0; l < max; l++) {
            HexItem nextItem = this.GetItem(nextItemIndex);
            if (nextItem.block != null) {
                CubeIndex droppedItemIndex = index;
                CubeIndex toShiftItemIndex = nextItemIndex;
                for(int m=0; m< max - l; m++) {
                    HexItem toShiftItem = this.GetItem(toShiftItemIndex);
                    // An empty cell inside the run is skipped, but both cursors still advance, so
                    // the gap it leaves stays and is handled when CheckGravity reaches that cell.
                    if(toShiftItem.block != null) {
                        HexItem droppedItem = this.GetItem(droppedItemIndex);
                        droppedItem.ReceiveBlock(toShiftItem.block);
                        toShiftItem.block = null;
                    }
                    droppedItemIndex += direction;
                    toShiftItemIndex += direction;
                }
                // One shift per hole is enough, because the outer loop in CheckGravity visits
                // every remaining empty cell.
                break;
            }
            nextItemIndex += direction;
        }
    }

    private void CheckGravityOLD()
    {
        for(int y=0; y< this.yGrid; y++)
        {
            for(int x = 0; x < this.xGrid; x++)
            {
                if(this.GetGrid(x,y).block == null) {
                    for(int i = x + 1; i < this.yGrid; i++)
                    {
                        if(this.GetGrid(i,y).block != null)
                        {
                            int offset = i - x;
                            for(int j = i; j < this.yGrid; j++)
                            {
                                if(this.GetGrid(j, y).block != null) {
                                    this.GetGrid(j - offset, y).ReceiveBlock(this.GetGrid(j, y).block);
                                    this.GetGrid(j, y).block = null;
                                }    
                            }
                            break;
                        }
                    }
                }
            }

            for(int i = 0; i < this.xGrid; i++)
            {
                if(this.GetGrid(i, y).NeedGravityApply) {
                    this.GetGrid(i, y).GravityApply();
                }
            }
        }
    }

    /// <summary>
    /// Runs after gravity, when the empty cells are the far ends of the (0, 1, -1) lines, and gives
    /// each of them a number from GetNewBlockNumber.
    /// </summary>
    private void FillEmptyGrids()
    {
        for(int i=0; i< this.grid.Count; i++)
        {
            if(this.grid[i].block == null)
            {
                 this.grid[i].SpawnRandomSquare(this.GetNewBlockNumber());
            }
        }
    }

    /// <summary>
    /// Picks the number for a new block from score.Number and MoveCount. While score.Number is at
    /// most 5, it returns 0 to 2 for the first six counted taps and 0 to 3 after that, because the
    /// int Random.Range excludes its maximum.
    /// </summary>
    private int GetNewBlockNumber()
    {
        int startingNumber = 3;
        int startingDelta = 2;
        if (this.score.Number <= startingNumber + startingDelta)
        {
            if (HexGameboard.MoveCount < 6)
            {
                return UnityEngine.Random.Range(0, startingNumber);
            }
            else
            {
                return UnityEngine.Random.Range(0, startingNumber + 1);
            }
        }
        else
        {
            float randomValue = UnityEngine.Random.Range(0f, 0.99999f);
            // Here score.Number is above 5, so the quotient is at least 0.25 and the clamp gives
            // 0.1: about one spawn in ten takes the curve branch.
            float dynProbability = Mathf.Clamp((score.Number - (startingNumber + startingDelta)) / 4f, 0.04f, 0.1f);
            float dynProbabilityRandom = UnityEngine.Random.Range(0f, 1f);
            if (dynProbabilityRandom <= dynProbability)
            {
                randomValue = this.randomSpreadCurve.Evaluate(randomValue);
                // Maps the curve value onto the numbers from 4 upward. For example, a curve value
                // of 0.5 with score.Number 8 gives floor(0.5 * 3) + 4 = 5.
                int spread = Mathf.FloorToInt(randomValue * (this.score.Number - (startingNumber + startingDelta))) + startingNumber + 1;
                return spread;
            }
            else
            {
                // The other spawns stay at 0 to 3, since randomValue is below 1 and floor(0.99999
                // * 4) is 3.
                return Mathf.FloorToInt(randomValue * 4);
            }
        }
    }

    private void TestRandom()
    {
        List<int> counter = new List<int>();
        int max = 7;
        for (int i = 0; i < max; i++)
        {
            counter.Add(0);
        }

        int repeat = 10000;
        int overrated = 0;

        for (int i = 0; i < repeat; i++)
        {
            float randomValue = UnityEngine.Random.Range(0f, 0.99999f);
            float dynProbability = Mathf.Clamp((max - 5) / 4f, 0.1f, 0.15f);
            float dynProbabilityRandom = UnityEngine.Random.Range(0f, 1f);
            if (dynProbabilityRandom <= dynProbability)
            {
                randomValue = this.randomSpreadCurve.Evaluate(randomValue);
                overrated = Mathf.FloorToInt(randomValue * (max - 2 - 3)) + 4;
            }
            else
            {
                overrated = Mathf.FloorToInt(randomValue * 4);
            }

            counter[overrated]++;
        }

        string summary = string.Empty;
        for(int j=0; j<counter.Count; j++)
        {
            summary += j + " = " + counter[j] + "\n";
        }
        Debug.Log(summary);
    }

    /// <summary>
    /// Handles a tap on a cell. The remove power takes priority over a merge and accepts any cell
    /// with a block, clearing canRevertMove because a removal is not saved for undo. Otherwise,
    /// only a cell whose connected list ConnectColors set, meaning one in a group of two or more,
    /// starts a merge.
    /// </summary>
    public void OnGridClick(HexItem item)
    {
        if(this.touchBlock) {
            return;
        }

        HexGameboard.MoveCount++;
        if (this.isGameOver)
        {
            return;
        }


        if (this.DeleteSquarePowerActive && item.block != null)
        {
            this.DeleteSquarePowerActive = false;
            this.canRevertMove = false;
            StartCoroutine(SquareRemoveProcessCoroutine(item));
        }
        else if (item.connected != null)
        {
            StartCoroutine(GridCollectProcessCoroutine(item));
        }
    }

    /// <summary>
    /// Removes the single block with its disappear animation, waits 0.2 seconds, then lets the
    /// board fall, refill and regroup. Unlike a merge, it leaves the score and the timer untouched.
    /// </summary>
    IEnumerator SquareRemoveProcessCoroutine(HexItem item)
    {
        touchBlock = true;
        item.DestroyBlockAnimated();

        AudioManager.Instance.Remove();

        yield return new WaitForSeconds(0.2f);
        yield return StartCoroutine(GameboardPrepareCoroutine());

        touchBlock = false;
    }

    /// <summary>
    /// SaveStep must run before CollectConnectedItems, because the merge empties the other cells
    /// and raises the tapped block, and the undo needs the group and numbers from before. The score
    /// gets the merged value (the tapped Number plus one) and the group size.
    /// </summary>
    IEnumerator GridCollectProcessCoroutine(HexItem item)
    {
        timerController.IsAnimating(true);
        touchBlock = true;

        SaveStep(item);

        score.UpdateScore(item.block.Number + 1, item.connected.Count);

        AudioManager.Instance.Number(item.block.Number + 1);


        item.CollectConnectedItems();

        // BoardConfig.collect is also the duration MoveToMaster gives the sliding blocks, so
        // gravity starts once they have arrived.
        yield return new WaitForSeconds(BoardConfig.collect);
        yield return StartCoroutine(GameboardPrepareCoroutine());

        touchBlock = false;
        timerController.IsAnimating(false);
        timerController.ResetCooldown();
    }

    /// <summary>
    /// The order matters. Gravity comes first so the empty cells end up at the line ends, the fill
    /// waits out the drop time, and ConnectColors comes last because
    /// RecursiveCheckHexagonNeighbours reads block.Number on every cell.
    /// </summary>
    IEnumerator GameboardPrepareCoroutine()
    {
        CheckGravity();
        yield return new WaitForSeconds(BoardConfig.gravityDrop);
        FillEmptyGrids();
        yield return new WaitForSeconds(BoardConfig.appear_DEF_ANIM);
        ConnectColors();
    }

    /// <summary>
    /// Flood-fills groups of equal Number and gives every member of a group of two or more the same
    /// list through ApplyConnections. A lone cell gets a null connected list, which makes
    /// OnGridClick ignore taps on it. repeat counts the groups, and zero groups means no move is
    /// left, so the game ends.
    /// </summary>
    private void ConnectColors()
    {
        List<HexItem> inspectedItems = new List<HexItem>();

        int repeat = 0;
        for (int i = 0; i < grid.Count; i++)
        {
            if (!inspectedItems.Contains(grid[i]))
            {
                List<HexItem> connectedItems = new List<HexItem>();
                RecursiveCheckHexagonNeighbours(grid[i], inspectedItems, connectedItems);

                if (connectedItems.Count > 1)
                {
                    repeat++;

                    for (int j = 0; j < connectedItems.Count; j++)
                    {
                        connectedItems[j].ApplyConnections(connectedItems);
                    }
                }
                else
                {
                    for (int j = 0; j < connectedItems.Count; j++)
                    {
                        connectedItems[j].ResetPendingConnections();
                    }
                }
            }
        }

        if (repeat == 0)
        {
            RunGameOver();
        }
    }

    private void ConnectColorsOLD ()
    {
        List<HexItem> inspectedItems = new List<HexItem>();

        int repeat = 0;
        for (int i=0; i< this.yGrid; i++)
        {
            for(int j=0; j< this.xGrid; j++)
            {
                if (!inspectedItems.Contains(this.GetGrid(j, i)))
                {
                    List<HexItem> connectedItems = new List<HexItem>();
                    this.RecursiveCheckNeighbours(j, i, inspectedItems, connectedItems);
                    if (connectedItems.Count > 1) {
                        repeat++;

                        for(int k=0; k<connectedItems.Count; k++) {
                            connectedItems[k].ApplyConnections(connectedItems);
                        }
                    } else {
                        for (int k = 0; k < connectedItems.Count; k++) {
                            connectedItems[k].ResetPendingConnections();
                        }
                    }
                }
            }
        }

        if (repeat == 0)
        {
            this.RunGameOver();
        }
    }

    /// <summary>
    /// Saves the score and sets isGameOver, which stops later taps, revert clicks and toggle
    /// clicks, before raising GameOver.
    /// </summary>
    private void RunGameOver()
    {
        this.score.SaveScore();
        this.isGameOver = true;
         if (this.GameOver != null) {
             this.GameOver(this.score.Points, this.score.Number);
         }
     }

    private IEnumerator DelayedAction(Action a, float delay) {
        yield return new WaitForSeconds(delay);
        a();
    }

    /// <summary>
    /// Depth-first walk from item across neighbours with the same block Number, adding each visited
    /// cell to both lists. A cell is marked inspected before its neighbours are tried, so none is
    /// visited twice. Every cell must hold a block, and recursion can go as deep as the cell count,
    /// 37 at radius 3.
    /// </summary>
    private void RecursiveCheckHexagonNeighbours(HexItem item, List<HexItem> inspectedItems, List<HexItem> connectedIds)
    {
        inspectedItems.Add(item);
        connectedIds.Add(item);

        List<HexItem> itemNeighbours = GetItemNeighbours(item); 

        for(int i=0; i< itemNeighbours.Count; i++)
        {
            if(item.block.Number == itemNeighbours[i].block.Number && !inspectedItems.Contains(itemNeighbours[i]))
            {
                RecursiveCheckHexagonNeighbours(itemNeighbours[i], inspectedItems, connectedIds);
            }
        }
    }

    /// <summary>
    /// Turns HexGrid's in-bound neighbour indexes into cells: three for a corner cell, four for an
    /// edge cell and six for an inner cell.
    /// </summary>
    private List<HexItem> GetItemNeighbours(HexItem item)
    {
        List<HexItem> result = new List<HexItem>();
        List<CubeIndex> neighbours = this.hexGridCreator.GetNeighbours(item.cIndex);

        for(int i=0; i< neighbours.Count; i++)
        {
            result.Add(this.hexGridCreator.GetItem(neighbours[i]));
        }

        return result;
    }

    private HexItem GetItem(CubeIndex index)
    {
        return this.hexGridCreator.GetItem(index);
    }

    private void RecursiveCheckNeighbours(int i, int j, List<HexItem> inspectedItems, List<HexItem> connectedIds)
    {
        inspectedItems.Add(this.GetGrid(i, j));
        connectedIds.Add(this.GetGrid(i, j));

        this.ConnectSingleGridWithNeighbours(i, j);

        if (i > 0 && this.GetGrid(i, j).block.Number == this.GetGrid(i - 1, j).block.Number && !(inspectedItems.Contains(this.GetGrid(i - 1, j)))) {
            this.RecursiveCheckNeighbours(i - 1, j, inspectedItems, connectedIds);
        }

        if (i < xGrid - 1 && this.GetGrid(i, j).block.Number == this.GetGrid(i + 1, j).block.Number && !(inspectedItems.Contains(this.GetGrid(i + 1, j)))) {
            this.RecursiveCheckNeighbours(i + 1, j, inspectedItems, connectedIds);
        }

        if (j > 0 && this.GetGrid(i, j).block.Number == this.GetGrid(i, j - 1).block.Number && !(inspectedItems.Contains(this.GetGrid(i, j - 1)))) {
            this.RecursiveCheckNeighbours(i, j - 1, inspectedItems, connectedIds);
        }

        if (j < yGrid - 1 && this.GetGrid(i, j).block.Number == this.GetGrid(i, j + 1).block.Number && !(inspectedItems.Contains(this.GetGrid(i, j + 1)))) {
            this.RecursiveCheckNeighbours(i, j + 1, inspectedItems, connectedIds);
        }
    }

    private void ConnectSingleGridWithNeighbours(int i, int j)
    {
        if (i > 0 && this.GetGrid(i, j).block.Number == this.GetGrid(i - 1, j).block.Number) {
            this.GetGrid(i, j).block.QueueConnectBottom();
        }

        if (i < xGrid - 1 && this.GetGrid(i, j).block.Number == this.GetGrid(i + 1, j).block.Number) {
            this.GetGrid(i, j).block.QueueConnectTop();
        }

        if (j > 0 && this.GetGrid(i, j).block.Number == this.GetGrid(i, j - 1).block.Number) {
            this.GetGrid(i, j).block.QueueConnectLeft();
        }

        if (j < yGrid - 1 && this.GetGrid(i, j).block.Number == this.GetGrid(i, j + 1).block.Number) {
            this.GetGrid(i, j).block.QueueConnectRight();
        }
    }


   
    /// <summary>
    /// Records the group's numbers by cell index, the tapped cell and the group list, and arms one
    /// undo. A group never holds the same cell twice, so Add never meets a duplicate key.
    /// </summary>
    private void SaveStep(HexItem item)
    {
        this.lastPoints.Clear();
        for(int i = 0; i< item.connected.Count; i++)
        {
            this.lastPoints.Add(item.connected[i].index, item.connected[i].block.Number);
        }

        lastItem = item;
        lastMoveItems = item.connected;

        canRevertMove = true;
    }

    /// <summary>
    /// canRevertMove is cleared before the coroutine starts, because touchBlock is set only one
    /// frame later; a second click in that frame is then refused by the canRevertMove check.
    /// </summary>
    private void RevertLastStep()
    {
        this.canRevertMove = false;
        StartCoroutine(RevertCoroutine());
    }

    /// <summary>
    /// Undoes the last merge by running gravity backwards on each line that lost a block, then
    /// sending new blocks with the merged number from the tapped cell back into the holes. It
    /// relies on the board still being as GameboardPrepareCoroutine left it after that merge.
    /// </summary>
    private IEnumerator RevertCoroutine()
    {
        yield return null;
        this.touchBlock = true;

        // The merge emptied the group's cells but the tapped one; CheckGravity then pulled each
        // line along (0, 1, -1) down over them and FillEmptyGrids spawned the rest at its end.
        CubeIndex direction = new CubeIndex(0, 1, -1);
        CubeIndex back = new CubeIndex(0, -1, 1);
        List<CubeIndex> lineStarts = new List<CubeIndex>();
        // Walks back from each hole to the start of its line, so a line with several holes is
        // rebuilt only once; the tapped cell is skipped because it never emptied.
        for (int i = 0; i < this.lastMoveItems.Count; i++) {
            if (this.lastMoveItems[i] == this.lastItem) {
                continue;
            }
            CubeIndex start = this.lastMoveItems[i].cIndex;
            while (this.hexGridCreator.IsInBound(start + back)) {
                start += back;
            }
            if (!lineStarts.Contains(start)) {
                lineStarts.Add(start);
            }
        }

        for (int i = 0; i < lineStarts.Count; i++) {
            List<HexItem> line = new List<HexItem>();
            for (CubeIndex index = lineStarts[i]; this.hexGridCreator.IsInBound(index); index += direction) {
                line.Add(this.GetItem(index));
            }
            // The holes are the cells of this line that the merge emptied.
            List<HexItem> holes = line.FindAll(item => item != this.lastItem && this.lastMoveItems.Contains(item));

            // The fallen blocks keep their order; the spawned ones at the end go back to the pool.
            List<Hexagon> fallen = new List<Hexagon>();
            // Worked case: in a five-cell line whose holes are cells 1 and 3, the blocks of cells
            // 0 to 2 are kept in order and those of cells 3 and 4 go to DestroySquare. The kept
            // blocks then return to cells 0, 2 and 4, leaving the holes empty.
            for (int l = 0; l < line.Count; l++) {
                if (l < line.Count - holes.Count) {
                    fallen.Add(line[l].block);
                    line[l].block = null;
                } else {
                    line[l].DestroySquare();
                }
            }
            int next = 0;
            for (int l = 0; l < line.Count; l++) {
                if (!holes.Contains(line[l])) {
                    line[l].ReceiveBlock(fallen[next++]);
                }
            }
        }

        // ReceiveBlock flagged each refilled cell, so this starts the slides back to the old
        // cells.
        for (int i = 0; i < this.grid.Count; i++) {
            if (this.grid[i].NeedGravityApply) {
                this.grid[i].GravityApply();
            }
        }

        // All merged cells had the same Number, so the tapped cell's saved value serves for all of
        // them: RevertConnectedItems fills each hole with it, and Init sets the tapped block back
        // from its raised value.
        int number = this.lastPoints[this.lastItem.index];
        this.lastItem.RevertConnectedItems(this.lastMoveItems, number);
        this.lastItem.block.Init(number);

        // Regroups once the slides have had the drop time, then reopens input.
        yield return new WaitForSeconds(BoardConfig.gravityDrop);
        ConnectColors();
        this.touchBlock = false;
    }

    private HexItem GetGrid(int i, int j)
    {
        int index = this.MatrixIndexToArray(i, j);
        return this.grid[index];
    }

    private int MatrixIndexToArray(int i, int j)
    {
        return (((xGrid - 1 - i) * (yGrid)) + j);
    }

    private MatrixIndex ArrayIndexToMatrix(int index)
    {
        int i = 0;
        int j = 0;

        i = (xGrid - 1) - (int)Mathf.Floor((float)index / yGrid);
        j = index % (yGrid);

        return new MatrixIndex(i, j);
    }

    /// <summary>
    /// Flips the remove power; OnGridClick spends it on the next tap on a cell with a block.
    /// </summary>
    public void OnRemoveSingleToggleClick()
    {
        if (this.isGameOver)
        {
            return;
        }

        AudioManager.Instance.Button();
        this.DeleteSquarePowerActive = !this.DeleteSquarePowerActive;
    }

    /// <summary>
    /// Any revert click turns the remove power off, even one that is refused because input is
    /// blocked or no undo is armed. The fail sound plays only when input is open and nothing can be
    /// undone.
    /// </summary>
    public void OnRevertClick() {
        if (this.isGameOver) {
            return;
        }

        if (this.DeleteSquarePowerActive) {
            this.DeleteSquarePowerActive = false;
        }

        if (this.touchBlock) {
            return;
        }
        else {
            if (this.canRevertMove) {
                AudioManager.Instance.Button();

                if (GeneralSettings.ShowRevertConfirm) {
                }
                else {
                    this.RevertMove();
                }
            }
            else {
                AudioManager.Instance.ButtonFail();
            }
        }
    }

    private void RevertMove() {
        this.RevertLastStep();
        AudioManager.Instance.Revert();
    }

    public void OnCreateClick()
    {
        this.ReCreateboard();
    }
}
