/*
 * Tree of named layout paths, each holding points and child paths, where a non-root node may
 * commit to one child. Selected marks the chain from the root down to a node. FinalizePath
 * randomly commits every undecided non-root node. GetTagPoints then gathers unused points only
 * along the committed branches, while the root always keeps all of its children. GetLog renders
 * the same tree as indented text with the chosen branches highlighted.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using Valrarel.Utilities;

namespace Priterix.LevelGeneration.Copenhagen
{
	public class LayoutPathNode
	{
		//Properties
		//------------------------------
		public string pName {get; private set;}
		//------------------------------
		public LayoutPathNode pParent { get; private set; }
		//------------------------------
		public List<LayoutPointNode> pPoints { get; private set; }
		//------------------------------
		public List<LayoutPathNode> pChildren { get; private set; }
		//------------------------------
		public int pSelectedChildIndex { get; private set; }
		
		//Constructing
		//------------------------------
		public LayoutPathNode(string name, LayoutPathNode parent)
		{
			this.pName = name;
			this.pParent = parent;
			this.pPoints = new List<LayoutPointNode>();
			this.pChildren = new List<LayoutPathNode>();
			// -1 means no child chosen yet; the root keeps this value permanently.
			this.pSelectedChildIndex = -1;
		}
		
		//Methods
		//------------------------------
		public void Selected()
		{
			if(this.pParent != null)
			{
				// Recursing first makes selection run from the root downward; for root → A → B,
				// B.Selected() leaves A's index pointing at B while the root stays at -1.
				this.pParent.Selected();
				this.pParent.SetSelectedChild(this);
			}
		}
		//------------------------------
		private void SetSelectedChild(LayoutPathNode node)
		{
			if(this.pParent != null) // I'm not root
				this.pSelectedChildIndex = this.pChildren.IndexOf(node);
			else // I AM root
				this.pSelectedChildIndex = -1;
		}
		//------------------------------
		public void GetTagPoints(List<LayoutPointNode> result, System.Predicate<LayoutPointNode> predicate)
		{
			// Path
			if(this.pSelectedChildIndex == -1)
			{
				// No choice made, which is always the case for the root: every child branch
				// contributes points.
				for(int child_index = 0; child_index < this.pChildren.Count; ++child_index)
					this.pChildren[child_index].GetTagPoints(result, predicate);
			}
			else
				this.pChildren[this.pSelectedChildIndex].GetTagPoints(result, predicate);

			// Points
			for(int point_index = 0; point_index < this.pPoints.Count; ++point_index)
			{
				// Used points are skipped, and a null predicate accepts every remaining point;
				// descendant points are added before this node's own.
				if(!this.pPoints[point_index].pIsUsed)
				{
					if(predicate == null || predicate(this.pPoints[point_index]))
						result.Add(this.pPoints[point_index]);
				}
			}
		}
		//------------------------------
		public void FinalizePath()
		{
			if(this.pChildren.Count > 0)
			{
				if (this.pParent == null) // I'm in root
				{
					for(int child_index = 0; child_index < this.pChildren.Count; ++child_index)
						this.pChildren[child_index].FinalizePath();
				}
				else // I'm not in root
				{
					if(this.pSelectedChildIndex == -1)
						this.pSelectedChildIndex = UnityEngine.Random.Range(0, this.pChildren.Count);
					this.pChildren[this.pSelectedChildIndex].FinalizePath();
				}
			}
		}
		//------------------------------
		public StringBuilder GetLog()
		{
			StringBuilder log = new StringBuilder();
			this.AppendLog(log, 0, true);
			return log;
		}
		//------------------------------
		private void AppendLog(StringBuilder log, int indent, bool is_selected)
		{
			log.AppendLine();
			this.AppendIndent(log, indent, is_selected);
			log.Append(this.pName);
			log.AppendLine();
			int next_indent = indent + 1;
			for(int point_index = 0; point_index < this.pPoints.Count; ++point_index)
			{
				LayoutPointNode point = this.pPoints[point_index];
				this.AppendIndent(log, next_indent, is_selected);
				log.Append(point.pName);
				log.AppendLine();
			}
			for(int child_index = 0; child_index < this.pChildren.Count; ++child_index)
			{
				LayoutPathNode child = this.pChildren[child_index];
				// Root children are all marked selected; elsewhere only the chosen child is,
				// judged from this node's index alone.
				bool next_selected_state = ((this.pParent == null) || (this.pSelectedChildIndex == child_index));
				child.AppendLog(log, next_indent, next_selected_state);
			}
		}
		//------------------------------
		private void AppendIndent(StringBuilder log, int indent, bool is_selected)
		{
			// Example: indent 2 on a selected line gives "- - " followed by an orange "+ ".
			for(int i = 0; i < indent; ++i)
				log.Append("- ");
			if(is_selected)
				log.AppendWithColor("+ ", "orange");
			else
				log.Append(". ");
		}
	}
}
