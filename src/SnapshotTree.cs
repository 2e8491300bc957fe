/*
 * Builds a TreeView of file paths under one root folder node, adding the missing intermediate
 * folders and keeping folders before files, each group sorted by name. Folder nodes are tagged
 * with FolderKey and file nodes with an empty string. CollectPaths uses these tags to tell files
 * from folders. folderNodes maps each folder node's FullPath to its node so AddPath can find a
 * file's parent, and RemoveNode deletes keys that no longer apply. Paths must begin with the root
 * name, because directories are matched against node FullPath values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
class SnapshotTree {
	#region Fields

	const string FolderKey = "DorbevoFolderKey";
	const int FolderImageIndex = 0;
	const int FileImageIndex = 1;

	TreeView treeView;
	TreeNode rootNode;
	string rootName;

	Dictionary<string, TreeNode> folderNodes = new Dictionary<string, TreeNode>();

	#endregion

	#region Constructors and Destructors

	/// <summary>
	/// With an empty list no root is created. AddPath creates one later when the view has no nodes.
	/// </summary>
	internal SnapshotTree(TreeView snapshotTreeView, string name, List<string> snapshotPaths) {
		rootName = name;
		treeView = snapshotTreeView;

		if (snapshotPaths.Count > 0) {
			AddRootNode();
			AddPaths(snapshotPaths);
		}
	}

	void AddRootNode() {
		rootNode = treeView.Nodes.Add(rootName, rootName, FolderImageIndex, FolderImageIndex);
		rootNode.Tag = FolderKey;

		folderNodes.Add(rootName, rootNode);
	}

	#endregion

	#region Private Methods

	void AddPath(string path) {
		// Checks the whole view, so the root is recreated after RemoveNode has emptied it.
		if (treeView.Nodes.Count == 0)
			AddRootNode();

		string directory = PathHelper.GetDirectoryName(path);
		string fileName = PathHelper.GetFileName(path);

		if (!folderNodes.ContainsKey(directory)) {
			TreeNode deepestNode = FindDeepestNode(directory, rootNode);

			string deepestPath = deepestNode.FullPath;
			string remainder = directory.Substring(deepestPath.Length).TrimStart(Path.DirectorySeparatorChar);
			TreeNode parent = deepestNode;

			int separatorIndex = -1;
			while ((separatorIndex = remainder.IndexOf(Path.DirectorySeparatorChar)) > -1) {
				string folderName = remainder.Substring(0, separatorIndex);
				parent = AddFolderNode(parent, folderName);
				remainder = remainder.Substring(separatorIndex).TrimStart(Path.DirectorySeparatorChar);
			}

			AddFolderNode(parent, remainder);
		}

		// The last folder added registered the directory's key, so this lookup finds the file's
		// parent.
		AddFileNode(folderNodes[directory], fileName);
	}

	TreeNode AddFileNode(TreeNode parent, string fileName) {
		TreeNode node = null;

		if (parent.Nodes.Count == 0)
			node = parent.Nodes.Add(fileName, fileName, FileImageIndex, FileImageIndex);
		else {
			bool inserted = false;

			for (int index = 0; index < parent.Nodes.Count; index++) {
				// Skips folder nodes and inserts before the first file that sorts after the new
				// name. A duplicate name goes after the equal entry.
				if (parent.Nodes[index].Tag.ToString() != FolderKey
					&& parent.Nodes[index].Text.CompareTo(fileName) > 0) {
					node = parent.Nodes.Insert(index, fileName, fileName, FileImageIndex, FileImageIndex);
					inserted = true;
					break;
				}
			}

			if (!inserted)
				node = parent.Nodes.Add(fileName, fileName, FileImageIndex, FileImageIndex);
		}

		// The tag must be non-null, because the other methods call Tag.ToString on every node.
		node.Tag = "";
		return node;
	}

	TreeNode AddFolderNode(TreeNode parent, string folderName) {
		TreeNode node = null;

		if (parent.Nodes.Count > 0) {
			bool inserted = false;

			for (int index = 0; index < parent.Nodes.Count; index++) {
				// Inserts before the first node that sorts after the name or is a file, so folders
				// stay ahead of files.
				if (parent.Nodes[index].Text.CompareTo(folderName) > 0
					|| parent.Nodes[index].Tag.ToString() != FolderKey) {
					node = parent.Nodes.Insert(index, folderName, folderName, FolderImageIndex, FolderImageIndex);
					inserted = true;
					break;
				}
			}

			if (!inserted)
				node = parent.Nodes.Add(folderName, folderName, FolderImageIndex, FolderImageIndex);
		}
		else
			node = parent.Nodes.Add(folderName, folderName, FolderImageIndex, FolderImageIndex);

		node.Tag = FolderKey;

		if (!folderNodes.ContainsKey(node.FullPath))
			folderNodes.Add(node.FullPath, node);

		return node;
	}

	/// <summary>
	/// Steps into the child whose FullPath equals the path or is followed by a separator in it, so
	/// Proj\Ab does not match Proj\A. Returns the last node matched.
	/// </summary>
	TreeNode FindDeepestNode(string path, TreeNode startNode) {
		TreeNode current = startNode;
		bool done = false;

		while (!done) {
			bool found = false;

			foreach (TreeNode child in current.Nodes) {
				if (path == child.FullPath || StringHelper.StartsWith(path, child.FullPath + Path.DirectorySeparatorChar)) {
					current = child;
					found = true;
					break;
				}
			}

			if (!found) {
				done = true;
				break;
			}
		}

		return current;
	}

	#endregion

	#region Internal Methods

	internal TreeNode FindChildNode(string fullPath, TreeNode parent) {
		foreach (TreeNode child in parent.Nodes) {
			if (child.TreeView != null && child.FullPath == fullPath)
				return child;
		}

		return null;
	}

	internal void RemoveNode(TreeNode node) {
		if (node != null) {
			// Removing a folder drops its own key and the keys of every folder beneath it.
			if (node.Tag.ToString() == FolderKey) {
				string folderPath = node.FullPath;

				if (folderNodes.ContainsKey(folderPath))
					folderNodes.Remove(folderPath);

				HashSet<string> staleKeys = new HashSet<string>();

				foreach (string key in folderNodes.Keys) {
					if (key == folderPath || StringHelper.StartsWith(key, folderPath + Path.DirectorySeparatorChar))
						staleKeys.Add(key);
				}

				foreach (string staleKey in staleKeys)
					folderNodes.Remove(staleKey);
			}

			TreeNode ancestor = node;
			TreeNode topmostNode = ancestor;
			// Climbs while each ancestor has only this one child, so folders left empty go too.
			// Example: removing the only file Proj\A\x.cs removes the whole root.
			while (ancestor.Parent != null) {
				ancestor = ancestor.Parent;

				if (ancestor.Nodes.Count != 1)
					break;

				if (folderNodes.ContainsKey(ancestor.FullPath))
					folderNodes.Remove(ancestor.FullPath);

				topmostNode = ancestor;
			}

			topmostNode.Remove();

			if (treeView.Nodes.Count == 0)
				rootNode = null;
		}
	}

	internal void AddPaths(List<string> paths) {
		foreach (string path in paths)
			AddPath(path);

		treeView.ExpandAll();
	}

	#endregion

	#region Public Properties

	internal List<string> Paths { get { List<string> paths = new List<string>(); if (rootNode != null) CollectPaths(rootNode, paths); return paths; } }

	internal void CollectPaths(TreeNode node, List<string> paths) {
		// A file node adds only its own path. A folder node recurses into its subfolders and adds
		// its files in tree order.
		if (node.Tag.ToString() == FolderKey) {
			if (node.Nodes != null) {
				foreach (TreeNode child in node.Nodes) {
					if (child.Tag.ToString() == FolderKey)
						CollectPaths(child, paths);
					else
						paths.Add(child.FullPath);
				}
			}
		}
		else
			paths.Add(node.FullPath);
	}

	#endregion
}
