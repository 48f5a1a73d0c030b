using System;
using System.Collections.Generic;
using Aspose.Words;

namespace GaldaLor.Synergy.Reports.DocumentGenerator
{
    public class Bookmarks
    {
        /// <summary>
        /// Deletes every node between the bookmark's start and end, including both markers. Markers
        /// of other bookmarks inside the range are kept: pairs wholly inside are removed, and
        /// halves are moved to collectLastParagraph.
        /// </summary>
        public static void RemoveBookmarkWithContent(Bookmark bookmark)
        {
            List<String> bookmarkNames = new List<String>();
            Dictionary<String, BookmarkStart> bookmarkStarts = new Dictionary<string, BookmarkStart>();
            Dictionary<String, BookmarkEnd> bookmarkEnds = new Dictionary<string, BookmarkEnd>();
            List<Node> nodes = new List<Node>();

            BookmarkStart startBookmark = bookmark.BookmarkStart;
            BookmarkEnd endBookmark = bookmark.BookmarkEnd;

            // A bookmark already removed with an enclosing bookmark's content, while callers walk
            // a copy of the collection, has nothing left to remove.
            if (startBookmark.ParentNode == null)
                return;

            Node curNode = startBookmark;

            Document doc = curNode.Document as Document;
            // The last paragraph of the body is never deleted, so the document keeps a final
            // paragraph.
            Paragraph lastPara = ((Story)doc.LastSection.Body).LastParagraph;

            // Find the node to start our sweep from, this will usually be BookmarkStart.
            // If BookmarkStart is the first node of a paragraph, there is a chance that the previous paragraph does not contain any of the 
            // nodes we need to sweep including the possibility that the current paragraph is the first paragraph in the document.
            // After determining the first node to sweep, we track back to find the previous node. Regardless of where we start to sweep from
            // this will always result in curNode becoming the previous node that we wish to capture.
            do
                curNode = curNode.PreviousPreOrder(doc);
            while (IsBookmarkNode(curNode));

            // Walks back past composite nodes, so the forward sweep starts from a leaf and visits
            // the containers again on the way forward.
            while (curNode.IsComposite)
            {
                Node nextNode = curNode.PreviousPreOrder(doc);
                if (nextNode == null)
                    break;

                curNode = nextNode;
            }

            // Determine the paragraph that receives the markers of other bookmarks that are only partly inside the swept range.
            Paragraph collectLastParagraph = null;
            // When the end marker has siblings after it, or sits in the last paragraph, its
            // paragraph survives and takes the moved markers. Otherwise the first paragraph found
            // forward from the sweep start is used.
            if (endBookmark.NextSibling != null || endBookmark.ParentNode.Equals(lastPara))
                collectLastParagraph = endBookmark.ParentNode as Paragraph;
            else
            {
                Node paraNode = curNode;
                while (paraNode.NodeType != NodeType.Paragraph)
                    paraNode = paraNode.NextPreOrder(doc);

                collectLastParagraph = paraNode as Paragraph;
            }

            // The sweep stops on endBookmark itself, which is stored as a bookmark node, not as a
            // node to delete.
            while (curNode != null && !curNode.Equals(endBookmark))
            {
                curNode = curNode.NextPreOrder(doc);
                if (curNode != null && !StoreIfBookmark(bookmarkNames, bookmarkStarts, bookmarkEnds, curNode))
                    nodes.Add(curNode);
            }

            // Now we have a list of nodes that we wish to delete. However, we must not delete any BookmarkStart or BookmarkEnd nodes that mark
            // a different bookmark.
            foreach (string name in bookmarkNames)
            {
                // Both halves inside the range mean the whole other bookmark lies within the
                // deleted content, so it goes too, including the target's own pair.
                if (bookmarkStarts.ContainsKey(name) && bookmarkEnds.ContainsKey(name))
                {
                    RemoveBookmarkStartNode(name, bookmarkStarts);
                    RemoveBookmarkEndNode(name, bookmarkEnds);
                }
                else if (bookmarkStarts.ContainsKey(name))
                    MoveBookmarkStartNode(name, bookmarkStarts, collectLastParagraph);
                else if (bookmarkEnds.ContainsKey(name))
                    MoveBookmarkEndNode(name, bookmarkEnds, collectLastParagraph);
            }

            // delete all remaining nodes in the list
            bool hadDeleted = true;
            // Repeats until a pass removes nothing. Containers become empty only after their
            // children go, so parents are removed in later passes. Nodes that still hold content
            // from outside the list are never removed.
            while (hadDeleted)
            {
                hadDeleted = false;
                for (int i = 0; i < nodes.Count; i++)
                {
                    Node node = nodes[i];
                    if (node.ParentNode != null)
                    {
                        // Only leaves and empty composites are removed, so a paragraph that still
                        // holds kept markers survives.
                        if ((!node.IsComposite || !((CompositeNode)node).HasChildNodes))
                        {
                            if (!node.Equals(lastPara))
                            {
                                node.Remove();
                                hadDeleted = true;
                            }
                        }
                    }
                }
            }
        }

        private static bool IsBookmarkNode(Node node)
        {
            return node.NodeType == NodeType.BookmarkStart || node.NodeType == NodeType.BookmarkEnd;
        }

        private static bool StoreIfBookmark(List<String> bookmarkNames, Dictionary<String, BookmarkStart> bookmarkStarts, Dictionary<String, BookmarkEnd> bookmarkEnds, Node node)
        {
            if (node.NodeType == NodeType.BookmarkStart)
            {
                BookmarkStart bms = node as BookmarkStart;
                bookmarkNames.Add(bms.Name);
                // Dictionary.Add throws if the same bookmark name starts twice in the range.
                bookmarkStarts.Add(bms.Name, bms);

                return true;
            }

            if (node.NodeType == NodeType.BookmarkEnd)
            {
                BookmarkEnd bme = node as BookmarkEnd;
                bookmarkNames.Add(bme.Name);
                bookmarkEnds.Add(bme.Name, bme);

                return true;
            }

            return false;
        }

        private static Node RemoveBookmarkStartNode(String name, Dictionary<String, BookmarkStart> bookmarkStarts)
        {
            Node startNode = bookmarkStarts[name];
            startNode.Remove();
            bookmarkStarts.Remove(name);

            return startNode;
        }

        private static void MoveBookmarkStartNode(String name, Dictionary<String, BookmarkStart> bookmarkStarts, Paragraph paragraph)
        {
            // PrependChild puts moved markers at the paragraph's start, so several moved markers
            // end up in reverse order of discovery.
            paragraph.PrependChild(RemoveBookmarkStartNode(name, bookmarkStarts));
        }

        private static Node RemoveBookmarkEndNode(String name, Dictionary<String, BookmarkEnd> bookmarkEnds)
        {
            Node endNode = bookmarkEnds[name];
            endNode.Remove();
            bookmarkEnds.Remove(name);
            
            return endNode;
        }

        private static void MoveBookmarkEndNode(String name, Dictionary<String, BookmarkEnd> bookmarkEnds, Paragraph paragraph)
        {
            paragraph.PrependChild(RemoveBookmarkEndNode(name, bookmarkEnds));
        }
    }
}
