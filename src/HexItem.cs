/*
 * Represents one board cell: it holds at most one Hexagon block, its cube and list indexes, and
 * the group list that HexGameboard.ConnectColors gives it. The board moves blocks between cells
 * through ReceiveBlock, which only flags the cell, and animates them later through GravityApply. A
 * merge sends the other blocks to the tapped cell and raises its number, and a revert sends new
 * blocks back out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class HexItem : MonoBehaviour, IPointerClickHandler
{
    public int index;
    public CubeIndex cIndex;
    [SerializeField]
    private GameObject squareRoot;

    /// <summary>
    /// Shared by every member of a group of two or more; null for a lone cell.
    /// </summary>
    public List<HexItem> connected;

    public Hexagon block;
    public bool NeedGravityApply { get; private set; }

    [SerializeField]
    private SquareClickEvent onClick = new SquareClickEvent();

    public void CollectConnectedItems()
    {
        for (int i=0; i< this.connected.Count; i++)
        {
            if(this.connected[i] != this)
            {
                // Those cells are left empty here, which CheckGravity and FillEmptyGrids rely on.
                this.connected[i].SendBlockToMaster(this.GetComponent<RectTransform>().anchoredPosition);
            }
        }

        this.block.IterateNumber();
    }

    /// <summary>
    /// Takes new blocks from HexContainer set to number, starts each at this cell and slides it to
    /// its target cell without handing it back on arrival. block is assigned directly, not through
    /// ReceiveBlock, so no gravity flag is set.
    /// </summary>
    public void RevertConnectedItems(List<HexItem> items, int number)
    {
        for(int i=0; i<items.Count; i++)
        {
            if (items[i] != this)
            {
                Hexagon hex = HexContainer.Instance.GetEntity(this.squareRoot.transform);
                hex.Init(number);

                hex.GetComponent<RectTransform>().anchoredPosition = this.GetComponent<RectTransform>().anchoredPosition;
                hex.MoveToMaster(items[i].GetComponent<RectTransform>().anchoredPosition, false);
                items[i].block = hex;
            }
        }
    }

    /// <summary>
    /// The block slides to the given position and, with MoveToMaster's default, goes back to
    /// HexContainer on arrival; its connectionMask is cleared and the cell is left empty.
    /// </summary>
    public void SendBlockToMaster(Vector2 to)
    {
        this.block.MoveToMaster(to);
        this.block.ResetBlockSize();
        this.block = null;
    }

    public void ReceiveBlock(Hexagon sq)
    {
        if(this.block != null) {
            Debug.LogError("Receiving SQ when hace another!");
        }

        this.block = sq;
        this.block.DebugSetIndex(this.cIndex);
        // The flag tells CheckGravity to start the move once every transfer has been made.
        this.NeedGravityApply = true;
    }

    /// <summary>
    /// Clears the flag even when the cell ended up without a block.
    /// </summary>
    public void GravityApply()
    {
        this.NeedGravityApply = false;
        if (this.block != null)
        {
            this.block.ApplyGravity(this.GetComponent<RectTransform>().anchoredPosition);
        }
    }

    public void SpawnRandomSquare(int number)
    {
        this.SpawnSquare(number);
    }

    public void SpawnSquare(int number)
    {
        this.block = HexContainer.Instance.GetEntity(this.squareRoot.transform);
        this.block.Init(number);
        this.block.GetComponent<RectTransform>().anchoredPosition = this.GetComponent<RectTransform>().anchoredPosition;
        this.block.DebugSetIndex(cIndex);
    }

    public void DestroyBlockAnimated()
    {
        this.block.Disappear();
        this.block = null;
    }

    /// <summary>
    /// Returns whether a block was handed back to HexContainer.
    /// </summary>
    public bool DestroySquare()
    {
        if (this.block != null)
        {
            this.block.ResetBlockSize();
            HexContainer.Instance.UnUseItem(this.block);
            this.block = null;
            return true;
        }
        return false;
    }

    public void GameOverAction()
    {
        if (this.block != null)
        {
            this.block.PlayGameoverAnimation();
        }
    }

    public void ApplyConnections(List<HexItem> connectedItems)
    {
        this.connected = connectedItems;
        this.block.ApplyConnections();
    }

    public void ResetPendingConnections()
    {
        this.connected = null;
        this.block.ResetPendingConnections();
    }

    public SquareClickEvent OnClick
    {
        get
        {
            return onClick;
        }
        set
        {
            onClick = value;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        this.onClick.Invoke();
    }

    [System.Serializable]
    public class SquareClickEvent : UnityEvent
    {

    }
}
