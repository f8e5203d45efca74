/*
 * A TreeView node that wraps a Base.PDBase item and shows its info text. The detail constructor
 * builds a whole subtree by recursion over each item's DetailSubList.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ParameterControls
{
  public class PdTreeNode : TreeNode
  {
    // subclass treeview node
    private Base.PDBase pdNode;
    private int m_position;

    public PdTreeNode()
    {
    }

    public PdTreeNode(Base.PDBase pdBaseNode, int imageIndex, int selectedImgIndex, int position)
    {
      PdNode = pdBaseNode;
      Text = pdBaseNode.info;
      ImageIndex = imageIndex;
      SelectedImageIndex = selectedImgIndex;
      m_position = position;
    }

    public bool hasChildNodes()
    {
      return Nodes != null && Nodes.Count > 0;
    }

    /// <summary>
    /// Children come from DetailSubList at the next TreeLevel, or from its filtered list when lf is
    /// given. Each child uses this same constructor with defaults, so levels below the first get no
    /// date or field filter. All children get image index 1, and recursion stops wherever
    /// DetailSubList is null or empty.
    /// </summary>
    public PdTreeNode(Base.PDBase pdBaseNode, bool filterDate = false, Diagnose.ListField lf = null)
    {
      PdNode = pdBaseNode;
      Text = pdBaseNode.info;
      pdNode.CreateDetailSubList((pdBaseNode.TreeLevel + 1), filterDate);
      if (pdNode.DetailSubList != null)
      {
        List<Base.PDBase> lfTobeUsed = pdNode.DetailSubList.pdBaseList;
        if (lf != null)
        {
          pdNode.DetailSubList.FilterPDBaseList(lf.PropName, lf.FilterValue);
          lfTobeUsed = pdNode.DetailSubList.pdBFilterList;
        }
        foreach (var node in lfTobeUsed)
        {
          PdTreeNode tvNode = new PdTreeNode(node);
          tvNode.ImageIndex = 1;
          tvNode.SelectedImageIndex = 1;
          Nodes.Add(tvNode);
        }
      }
    }

    public Base.PDBase PdNode
    {
      get { return pdNode; }
      set { pdNode = value; }
    }

    /// <summary>
    /// Only the four-argument constructor sets it; otherwise it is 0.
    /// </summary>
    public int Position
    {
      get
      {
        return m_position;
      }
    }
  }
}
