/// <summary>
/// Shows a list of file paths as a folder tree in a TreeView under one root node named after the
/// root folder. Each path is split into a folder and a file name. Any missing folders between the
/// nearest existing folder node and the file's folder are created, and folders and files are
/// inserted in sorted order. folderNodes maps each folder node's FullPath to the node, so paths
/// must start with the root folder and the TreeView's path separator must match the directory
/// separator for lookups to succeed. Folder nodes carry FolderTag as their Tag and file nodes an
/// empty string; CollectFiles and RemoveNode tell them apart by it, so every node needs a Tag.
/// </summary>
internal class FolderTree
{
   private const string FolderTag = "DorbevoFolderKey";
   private const int FolderImageIndex = 0;
   private const int FileImageIndex = 1;

   private System.Windows.Forms.TreeView treeView;
   private System.Windows.Forms.TreeNode rootNode;
   private string rootFolder;
   private System.Collections.Generic.Dictionary<string, System.Windows.Forms.TreeNode> folderNodes = new System.Collections.Generic.Dictionary<string, System.Windows.Forms.TreeNode>();

   internal FolderTree(System.Windows.Forms.TreeView treeView, string rootFolder, System.Collections.Generic.List<string> files)
   {
      this.rootFolder = rootFolder;
      this.treeView = treeView;
      if (files.Count > 0)
      {
         // With an empty list no root is made; AddFile creates it when the first file arrives
         // later.
         AddRootNode();
         AddFiles(files);
      }
   }

   private void AddRootNode()
   {
      rootNode = treeView.Nodes.Add(rootFolder, rootFolder, FolderImageIndex, FolderImageIndex);
      rootNode.Tag = FolderTag;
      folderNodes.Add(rootFolder, rootNode);
   }

   private void AddFile(string filePath)
   {
      // This also rebuilds the root after RemoveNode has emptied the tree.
      if (treeView.Nodes.Count == 0)
      {
         AddRootNode();
      }

      string folder = System.IO.Path.GetDirectoryName(filePath);
      string fileName = System.IO.Path.GetFileName(filePath);

      if (!folderNodes.ContainsKey(folder))
      {
         System.Windows.Forms.TreeNode closestNode = FindClosestFolderNode(folder, rootNode);
         string closestPath = closestNode.FullPath;
         // remainder is the part of the folder below the closest existing node. Example: with a
         // root of C:\p, an existing node C:\p\a and a file in C:\p\a\b\c, remainder is b\c. The
         // loop adds b, and the call after the loop adds c.
         string remainder = folder.Substring(closestPath.Length).TrimStart(System.IO.Path.DirectorySeparatorChar);
         System.Windows.Forms.TreeNode parentNode = closestNode;
         int separatorIndex = -1;
         while ((separatorIndex = remainder.IndexOf(System.IO.Path.DirectorySeparatorChar)) > -1)
         {
            string subFolder = remainder.Substring(0, separatorIndex);
            parentNode = AddFolderNode(parentNode, subFolder);
            remainder = remainder.Substring(separatorIndex).TrimStart(System.IO.Path.DirectorySeparatorChar);
         }
         AddFolderNode(parentNode, remainder);
      }

      // AddFolderNode registered the new folder under its FullPath, which equals folder, so this
      // lookup finds it.
      AddFileNode(folderNodes[folder], fileName);
   }

   private System.Windows.Forms.TreeNode AddFileNode(System.Windows.Forms.TreeNode folderNode, string fileName)
   {
      System.Windows.Forms.TreeNode fileNode = null;
      if (folderNode.Nodes.Count == 0)
      {
         fileNode = folderNode.Nodes.Add(fileName, fileName, FileImageIndex, FileImageIndex);
      }
      else
      {
         bool inserted = false;
         for (int i = 0; i < folderNode.Nodes.Count; i++)
         {
            // Folder nodes are passed over, so the file goes before the first file that sorts
            // after it, or at the end. Files therefore stay sorted and below the folders.
            if (folderNode.Nodes[i].Tag.ToString() != FolderTag && folderNode.Nodes[i].Text.CompareTo(fileName) > 0)
            {
               fileNode = folderNode.Nodes.Insert(i, fileName, fileName, FileImageIndex, FileImageIndex);
               inserted = true;
               break;
            }
         }
         if (!inserted)
         {
            fileNode = folderNode.Nodes.Add(fileName, fileName, FileImageIndex, FileImageIndex);
         }
      }
      fileNode.Tag = "";
      return fileNode;
   }

   private System.Windows.Forms.TreeNode AddFolderNode(System.Windows.Forms.TreeNode parentNode, string folderName)
   {
      System.Windows.Forms.TreeNode folderNode = null;
      if (parentNode.Nodes.Count > 0)
      {
         bool inserted = false;
         for (int i = 0; i < parentNode.Nodes.Count; i++)
         {
            // Inserting before the first node that sorts after the name, or before the first file,
            // keeps folders sorted and ahead of all files.
            if (parentNode.Nodes[i].Text.CompareTo(folderName) > 0 || parentNode.Nodes[i].Tag.ToString() != FolderTag)
            {
               folderNode = parentNode.Nodes.Insert(i, folderName, folderName, FolderImageIndex, FolderImageIndex);
               inserted = true;
               break;
            }
         }
         if (!inserted)
         {
            folderNode = parentNode.Nodes.Add(folderName, folderName, FolderImageIndex, FolderImageIndex);
         }
      }
      else
      {
         folderNode = parentNode.Nodes.Add(folderName, folderName, FolderImageIndex, FolderImageIndex);
      }

      folderNode.Tag = FolderTag;
      // The check avoids the exception Dictionary.Add throws on a duplicate key.
      if (!folderNodes.ContainsKey(folderNode.FullPath))
      {
         folderNodes.Add(folderNode.FullPath, folderNode);
      }
      return folderNode;
   }

   /// <summary>
   /// Descends from startNode, each time into the child whose path equals folder or is an ancestor
   /// of it, and returns the deepest node reached. Matching on the path plus a separator keeps "a"
   /// from matching "ab".
   /// </summary>
   private System.Windows.Forms.TreeNode FindClosestFolderNode(string folder, System.Windows.Forms.TreeNode startNode)
   {
      System.Windows.Forms.TreeNode currentNode = startNode;
      while (true)
      {
         bool found = false;
         foreach (System.Windows.Forms.TreeNode childNode in currentNode.Nodes)
         {
            if (folder == childNode.FullPath || folder.StartsWith(childNode.FullPath + System.IO.Path.DirectorySeparatorChar))
            {
               currentNode = childNode;
               found = true;
               break;
            }
         }
         if (!found)
         {
            break;
         }
      }
      return currentNode;
   }

   /// <summary>
   /// Searches only the direct children of parentNode and ignores nodes no longer attached to a
   /// TreeView. Returns null when nothing matches.
   /// </summary>
   internal System.Windows.Forms.TreeNode FindChildNode(string fullPath, System.Windows.Forms.TreeNode parentNode)
   {
      foreach (System.Windows.Forms.TreeNode childNode in parentNode.Nodes)
      {
         if (childNode.TreeView != null && childNode.FullPath == fullPath)
         {
            return childNode;
         }
      }
      return null;
   }

   internal void RemoveNode(System.Windows.Forms.TreeNode node)
   {
      if (node != null)
      {
         // For a folder, its own key and the keys of all folders below it are dropped from
         // folderNodes. The keys are gathered first because a dictionary cannot be changed while
         // its keys are being enumerated.
         if (node.Tag.ToString() == FolderTag)
         {
            string folderPath = node.FullPath;
            if (folderNodes.ContainsKey(folderPath))
            {
               folderNodes.Remove(folderPath);
            }

            System.Collections.Generic.HashSet<string> removedKeys = new System.Collections.Generic.HashSet<string>();
            foreach (string key in folderNodes.Keys)
            {
               if (key == folderPath || key.StartsWith(folderPath + System.IO.Path.DirectorySeparatorChar))
               {
                  removedKeys.Add(key);
               }
            }
            foreach (string key in removedKeys)
            {
               folderNodes.Remove(key);
            }
         }

         System.Windows.Forms.TreeNode currentNode = node;
         System.Windows.Forms.TreeNode nodeToRemove = currentNode;
         // Climbs while each parent would be left empty, so folders that held only this node are
         // removed too. Example: removing the only file under root\a\b removes b, a and the root,
         // and rootNode is then cleared below.
         while (currentNode.Parent != null)
         {
            currentNode = currentNode.Parent;
            if (currentNode.Nodes.Count != 1)
            {
               break;
            }
            if (folderNodes.ContainsKey(currentNode.FullPath))
            {
               folderNodes.Remove(currentNode.FullPath);
            }
            nodeToRemove = currentNode;
         }
         nodeToRemove.Remove();

         if (treeView.Nodes.Count == 0)
         {
            rootNode = null;
         }
      }
   }

   internal void AddFiles(System.Collections.Generic.List<string> files)
   {
      foreach (string file in files)
      {
         AddFile(file);
      }
      treeView.ExpandAll();
   }

   internal System.Collections.Generic.List<string> Files
   {
      get
      {
         System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>();
         // Builds a new list on each call, in tree order; an emptied tree gives an empty list.
         if (rootNode != null)
         {
            CollectFiles(rootNode, files);
         }
         return files;
      }
   }

   /// <summary>
   /// A file node adds its own path; a folder node adds the paths of all files beneath it,
   /// recursing into subfolders.
   /// </summary>
   internal void CollectFiles(System.Windows.Forms.TreeNode node, System.Collections.Generic.List<string> files)
   {
      if (node.Tag.ToString() == FolderTag)
      {
         if (node.Nodes != null)
         {
            foreach (System.Windows.Forms.TreeNode childNode in node.Nodes)
            {
               if (childNode.Tag.ToString() == FolderTag)
               {
                  CollectFiles(childNode, files);
               }
               else
               {
                  files.Add(childNode.FullPath);
               }
            }
         }
      }
      else
      {
         files.Add(node.FullPath);
      }
   }
}
