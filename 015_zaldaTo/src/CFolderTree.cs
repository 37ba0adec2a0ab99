/*
 * Builds a folder tree from nodes linked by parent id, keeping every node in a flat list alongside
 * first-child and doubly linked sibling pointers. A root with parent id -1 always sits at index 0
 * of that list. Add appends each node as the last child of its parent, TrimLeafNodes prunes empty
 * folders that cannot take uploads, and GetNextNode walks what remains in pre-order.
 */
using System.Collections.Generic;

namespace zaldaTo
{
    public class CFolderTree
    {
        public CFolderNode m_RootNode;
        /// <summary>
        /// First uploadable node passed to Add since construction or the last Clear; null until one
        /// arrives.
        /// </summary>
        public CFolderNode m_SelLeafNode;
        public List<CFolderNode> m_Nodes;

        public CFolderTree()
        {
            m_Nodes = new List<CFolderNode>();

            m_RootNode = new CFolderNode();
            m_RootNode.m_nPID = -1;
            m_Nodes.Add(m_RootNode);
        }

        /// <summary>
        /// Unlinks and drops every node, then builds a fresh root so the same instance can be
        /// refilled.
        /// </summary>
        public void Clear()
        {
            while (m_Nodes.Count > 0)
            {
                var node = m_Nodes[0];
                node.m_FirstChild = null;
                node.m_PrevSibling = null;
                node.m_NextSibling = null;
                node.m_Parent = null;
                m_Nodes.Remove(node);
            }
            m_RootNode = null;
            m_SelLeafNode = null;
            m_RootNode = new CFolderNode();
            m_RootNode.m_nPID = -1;
            m_Nodes.Add(m_RootNode);
        }

        public bool Add(CFolderNode node, CFolderNode pNode)
        {
            if (node == null)
            {
                return false;
            }
            // The root's id is the default 0, so top-level nodes must carry parent id 0.
            if (node.m_nPID != pNode.m_nID)
            {
                return false;
            }
            // Ids must be unique across the list, root included, so id 0 is refused while the root
            // keeps it.
            if (FindNode(node.m_nID) != null)
            {
                return false;
            }
            // Appending after the current last child keeps siblings in insertion order; with no
            // children yet, the node becomes the first child.
            node.m_PrevSibling = GetLastChild(pNode);
            if (node.m_PrevSibling != null)
            {
                node.m_PrevSibling.m_NextSibling = node;
            }
            else
            {
                pNode.m_FirstChild = node;
            }
            node.m_Parent = pNode;
            if (node.m_bUploadable && m_SelLeafNode == null)
            {
                m_SelLeafNode = node;
            }
            m_Nodes.Add(node);
            return true;
        }

        public void TrimLeafNodes()
        {
            // Stops before index 0 so the root is never removed; when children follow their
            // parents in the list, they are checked first, so a folder emptied during this pass is
            // removed as well.
            for (int i = m_Nodes.Count - 1; i >= 1; i--)
            {
                CFolderNode node = m_Nodes[i];
                if (false == node.m_bUploadable && null == node.m_FirstChild)
                {
                    if (node.m_PrevSibling != null)
                    {
                        node.m_PrevSibling.m_NextSibling = node.m_NextSibling;
                    }
                    if (node.m_NextSibling != null)
                    {
                        node.m_NextSibling.m_PrevSibling = node.m_PrevSibling;
                    }
                    // Only a first child needs the parent's pointer moved; the removed node keeps
                    // its own links.
                    if (node == node.m_Parent.m_FirstChild)
                    {
                        node.m_Parent.m_FirstChild = node.m_NextSibling;
                    }
                    m_Nodes.Remove(node);
                }
            }
        }

        private CFolderNode GetLastChild(CFolderNode pNode)
        {
            if (pNode.m_FirstChild == null)
            {
                return null;
            }
            CFolderNode node = pNode.m_FirstChild;
            while (node.m_NextSibling != null)
            {
                node = node.m_NextSibling;
            }
            return node;
        }

        /// <summary>
        /// Returns the pre-order successor: first child, else next sibling, else the next sibling
        /// of the nearest ancestor that has one. For a root with children A (holding A1) and B, A1
        /// climbs to A and returns B, while B climbs to the root, whose null parent ends the loop
        /// and yields null.
        /// </summary>
        public CFolderNode GetNextNode(CFolderNode refNode)
        {
            CFolderNode node = refNode;
            EDirection eDir = EDirection.ToChild;
            while (node != null)
            {
                switch (eDir)
                {
                    case EDirection.ToChild:
                    case EDirection.ToSibling:
                        if (node.m_FirstChild == null)
                        {
                            if (node.m_NextSibling == null)
                            {
                                node = node.m_Parent;
                                eDir = EDirection.ToParent;
                            }
                            else
                            {
                                node = node.m_NextSibling;
                                return node;
                            }
                        }
                        else
                        {
                            node = node.m_FirstChild;
                            return node;
                        }
                        break;
                    // Climbing back up, this node's children are already visited, so only a
                    // sibling is looked for.
                    case EDirection.ToParent:
                        if (node.m_NextSibling == null)
                        {
                            node = node.m_Parent;
                            eDir = EDirection.ToParent;
                        }
                        else
                        {
                            node = node.m_NextSibling;
                            return node;
                        }
                        break;
                }
            }
            return node;
        }

        /// <summary>
        /// Linear scan returning the first node with that id, or null.
        /// </summary>
        public CFolderNode FindNode(int nDstID)
        {
            foreach (CFolderNode node in m_Nodes)
            {
                if (node.m_nID == nDstID)
                {
                    return node;
                }
            }
            return null;
        }
    }
}
