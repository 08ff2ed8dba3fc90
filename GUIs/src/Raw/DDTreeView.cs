/*
 * A TreeView whose nodes can be rearranged by mouse drag-and-drop or by the
 * MoveUp/MoveDown/MoveLeft/MoveRight methods, each raising its own event after it changes the
 * tree. A drag starts in OnMouseDown, which records the pressed node in movingNode. OnDragOver
 * then highlights the node under the cursor, and OnDragDrop re-parents the recorded node under it.
 * Before a drop, NodeContainsChild stops a node from being dropped into itself or its own subtree.
 * The keyboard-style moves act on SelectedNode and select the moved node again afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace GUIs.Raw { 
    public class DDTreeView : TreeView
    {
        public DDTreeView() : base()
        {
            // Without this the control would never receive the drag events that its overrides
            // handle.
            this.AllowDrop = true;
        }

        /// <summary>
        /// Raised by a mouse drop, which re-parents a node; the four directional events below are
        /// raised only by the Move methods.
        /// </summary>
        public event EventHandler<ItemMovedEventArgs> ItemMoved;

        public event EventHandler<ItemMovedUpEventArgs> ItemMovedUp;
        public event EventHandler<ItemMovedDownEventArgs> ItemMovedDown;
        public event EventHandler<ItemMovedLeftEventArgs> ItemMovedLeft;
        public event EventHandler<ItemMovedRightEventArgs> ItemMovedRight;

        /// <summary>
        /// Set on every mouse press, even to null when the press misses a node, and read again at
        /// drop time. The drop therefore moves this original node and not the clone carried in the
        /// drag data.
        /// </summary>
        TreeNode movingNode;

        protected override void OnDragDrop(DragEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);
            pt = PointToClient(pt);
            TreeNode newParent = GetNodeAt(pt);
            // A drop is skipped if no drag began on a node, or if the target is the moving node or
            // one of its descendants, since that would make the node its own ancestor.
            if (movingNode != null && NodeContainsChild(movingNode, newParent) == false)
            {
                this.Nodes.Remove(movingNode);
                newParent.Nodes.Add(movingNode);
                newParent.Expand();
                if (ItemMoved != null) ItemMoved(this, new ItemMovedEventArgs(movingNode, newParent));
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            // Only drags carrying a TreeNode are accepted; anything else keeps the None effect, so
            // no drop is offered.
            if (e.Data.GetData(typeof(TreeNode)) == null)
                return;

            Point pt = new Point(e.X, e.Y);
            pt = PointToClient(pt);
            TreeNode overnode = GetNodeAt(pt);
            if (overnode != null)
            {
                e.Effect = DragDropEffects.Copy;
                // Selecting the node under the cursor gives visual feedback of the current drop
                // target.
                this.SelectedNode = overnode;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            TreeNode selectedNode = this.GetNodeAt(e.X, e.Y);
            this.SelectedNode = selectedNode;
            movingNode = selectedNode;
            // DoDragDrop runs a modal drag loop and only returns once the drop or cancel is done;
            // a press on empty space starts no drag.
            if (selectedNode != null)
                this.DoDragDrop(selectedNode.Clone(), DragDropEffects.Copy);
        }

        /// <summary>
        /// Returns true when newparent is moving itself or appears anywhere below it, found by a
        /// depth-first walk of moving's children.
        /// </summary>
        private bool NodeContainsChild(TreeNode moving, TreeNode newparent)
        {
            if (moving == newparent) return true;
            foreach (TreeNode t in moving.Nodes)
            {
                if (t == newparent)
                    return true;
                if (NodeContainsChild(t, newparent))
                    return true;
            }
            return false;
        }

        #region Moving
        /// <summary>
        /// Swaps the selected node with its next sibling. For example, with indx1 = 2 and indx2 =
        /// 3, both are removed, next is inserted at 2, and moved at 3. Root-level nodes go back
        /// into this.Nodes, and others into their parent's Nodes.
        /// </summary>
        public void MoveDown()
        {
            if (this.SelectedNode != null && this.SelectedNode.NextNode != null)
            {
                TreeNode movedNode = this.SelectedNode;
                int indx1 = movedNode.Index;
                TreeNode nextNode = movedNode.NextNode;
                int indx2 = nextNode.Index;
                TreeNode parentNode = movedNode.Parent;
                this.Nodes.Remove(movedNode);
                this.Nodes.Remove(nextNode);
                if (parentNode == null)
                {
                    this.Nodes.Insert(indx1, nextNode);
                    this.Nodes.Insert(indx2, movedNode);
                }
                else
                {
                    parentNode.Nodes.Insert(indx1, nextNode);
                    parentNode.Nodes.Insert(indx2, movedNode);
                }
                this.SelectedNode = movedNode;
                if (ItemMovedDown != null) ItemMovedDown(this, new ItemMovedDownEventArgs(movedNode, nextNode));
            }
        }

        /// <summary>
        /// Mirror of MoveDown: with indx1 = 3 and indx2 = 2, moved is inserted at 2 first, then
        /// prev at 3, which swaps the pair.
        /// </summary>
        public void MoveUp()
        {
            if (this.SelectedNode != null && this.SelectedNode.PrevNode != null)
            {
                TreeNode movedNode = this.SelectedNode;
                int indx1 = movedNode.Index;
                TreeNode prevNode = movedNode.PrevNode;
                int indx2 = prevNode.Index;
                TreeNode parentNode = movedNode.Parent;
                this.Nodes.Remove(movedNode);
                this.Nodes.Remove(prevNode);                
                if (parentNode == null)
                {
                    this.Nodes.Insert(indx2, movedNode);
                    this.Nodes.Insert(indx1, prevNode);
                }
                else
                {
                    parentNode.Nodes.Insert(indx2, movedNode);
                    parentNode.Nodes.Insert(indx1, prevNode);
                }
                this.SelectedNode = movedNode;
                if (ItemMovedUp != null) ItemMovedUp(this, new ItemMovedUpEventArgs(movedNode, prevNode));
            }
        }

        /// <summary>
        /// Outdents the selected node: it is appended as the last child of its grandparent, or as
        /// the last root node when its parent is top-level, in which case the event's ParentNode is
        /// null.
        /// </summary>
        public void MoveLeft()
        {
            if (this.SelectedNode != null && this.SelectedNode.Parent != null)
            {
                TreeNode movedNode = this.SelectedNode;
                TreeNode newParentNode = movedNode.Parent.Parent;
                this.Nodes.Remove(movedNode);
                if (newParentNode == null)
                {
                    this.Nodes.Add(movedNode);
                }
                else
                {
                    newParentNode.Nodes.Add(movedNode);
                }
                this.SelectedNode = movedNode;
                if (ItemMovedLeft != null) ItemMovedLeft(this, new ItemMovedLeftEventArgs(movedNode, newParentNode));
            }
        }

        /// <summary>
        /// Indents the selected node by making it the last child of its next sibling; a node with
        /// no next sibling cannot move right.
        /// </summary>
        public void MoveRight()
        {
            if (this.SelectedNode != null && this.SelectedNode.NextNode != null)
            {
                TreeNode movedNode = this.SelectedNode;
                TreeNode newParentNode = movedNode.NextNode;
                this.Nodes.Remove(movedNode);
                newParentNode.Nodes.Add(movedNode);
                this.SelectedNode = movedNode;
                if (ItemMovedRight != null) ItemMovedRight(this, new ItemMovedRightEventArgs(movedNode, newParentNode));
            }
        }
        #endregion
    }

    public class ItemMovedEventArgs : EventArgs
    {
        public TreeNode MovedNode;
        public TreeNode NewParent;

        public ItemMovedEventArgs(TreeNode MovedNode, TreeNode NewParent)
        {
            this.MovedNode = MovedNode;
            this.NewParent = NewParent;
        }
    }

    public class ItemMovedUpEventArgs : EventArgs
    {
        public TreeNode MovedNode;
        public TreeNode PrevNode;

        public ItemMovedUpEventArgs(TreeNode MovedNode, TreeNode PrevNode)
        {
            this.MovedNode = MovedNode;
            this.PrevNode = PrevNode;
        }
    }

    public class ItemMovedDownEventArgs : EventArgs
    {
        public TreeNode MovedNode;
        public TreeNode NextNode;

        public ItemMovedDownEventArgs(TreeNode MovedNode, TreeNode NextNode)
        {
            this.MovedNode = MovedNode;
            this.NextNode = NextNode;
        }
    }

    public class ItemMovedLeftEventArgs : EventArgs
    {
        public TreeNode MovedNode;
        public TreeNode ParentNode;

        public ItemMovedLeftEventArgs(TreeNode MovedNode, TreeNode ParentNode)
        {
            this.MovedNode = MovedNode;
            this.ParentNode = ParentNode;
        }
    }

    public class ItemMovedRightEventArgs : EventArgs
    {
        public TreeNode MovedNode;
        public TreeNode NextNode;

        public ItemMovedRightEventArgs(TreeNode MovedNode, TreeNode NextNode)
        {
            this.MovedNode = MovedNode;
            this.NextNode = NextNode;
        }
    }
}
