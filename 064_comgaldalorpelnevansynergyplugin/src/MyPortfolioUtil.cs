/*
 * Provides static searches over a portfolio node tree. findDataRootNodes walks a node and all its
 * descendants in pre-order, appending data root nodes to a caller-supplied list and optionally
 * keeping only authoritative ones. findAuthoritativeData and findSolution return the first node in
 * that same order whose plugin ID or solution ID matches ordinally, or null if none does.
 * findContainingSolution instead climbs upward through Parent links.
 */
using System;
using System.Collections;
using Syncfusion.Windows.Forms.Tools;

namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    public class MyPortfolioUtil
    {
        //----------
        // findAuthoritativeDataRootNode
        //----------
        public static void findAuthoritativeDataRootNodes(MyPortfolioNode mpNode, System.Collections.ArrayList arrNodes)
        {
            // Runs the same walk keeping only authoritative data root nodes; results are appended
            // to arrNodes, which is not cleared first.
            findDataRootNodes(mpNode, arrNodes, true);
        }

        /// <summary>
        /// Visits mpNode before its children and keeps descending below a data root node, so nested
        /// data root nodes are collected too. With bOnlyAuthoritativeNodes false every data root
        /// node is added; with true only those whose Authoritative is set.
        /// </summary>
        public static void findDataRootNodes(MyPortfolioNode mpNode, System.Collections.ArrayList arrNodes, Boolean bOnlyAuthoritativeNodes)
        {
            MyPortfolioDataRootNode dRootNode;

            if (mpNode is MyPortfolioDataRootNode)
            {
                dRootNode = (MyPortfolioDataRootNode) mpNode;
                if (!bOnlyAuthoritativeNodes | dRootNode.Authoritative) arrNodes.Add(mpNode);
            }

            if (mpNode.HasChildren)
            {
                foreach (MyPortfolioNode child in mpNode.Children)
                {
                    findDataRootNodes(child, arrNodes, bOnlyAuthoritativeNodes);
                }
            }
        }

        //----------
        // findAuthoritativeData
        //
        // Given a String "ID" of an authoritative plugin, search in the MP XML data
        // for the corresponding authoritative element...
        //

        public static MyPortfolioDataRootNode findAuthoritativeData(MyPortfolioNode mpRoot, String strPluginID)
        {
            // Returns the first data root node in pre-order whose PluginID equals strPluginID
            // ordinally, so a matching node wins over any match below it; among children the
            // search stops at the first hit, and null means none.
            MyPortfolioDataRootNode mpAuthoritativeNodeResult = null;

            if (mpRoot is MyPortfolioDataRootNode)
            {
                MyPortfolioDataRootNode mpRootNode = (MyPortfolioDataRootNode)mpRoot;
                String strNodePluginID = mpRootNode.Specifications.PluginID;
                if (String.Compare(strNodePluginID, strPluginID, StringComparison.Ordinal) == 0) return (MyPortfolioDataRootNode)mpRoot;
            }

            if (mpRoot.HasChildren)
            {
                foreach (MyPortfolioNode mpChild in mpRoot.Children)
                {
                    MyPortfolioDataRootNode mpFound = findAuthoritativeData(mpChild, strPluginID);
                    if (mpFound != null)
                    {
                        mpAuthoritativeNodeResult = mpFound;
                        break;
                    }
                }
            }

            return mpAuthoritativeNodeResult;
        }

        //-------------------------------
        // findSolution
        //-------------------------------
        public static MyPortfolioSolution findSolution(String strSolutionID, MyPortfolioNode mpNode)
        {
            // Uses the same first-match pre-order search as findAuthoritativeData, comparing each
            // solution's SolutionID ordinally; with duplicate IDs, the first solution found is
            // returned.
            MyPortfolioSolution mpSolutionResult = null;

            if (mpNode is MyPortfolioSolution)
            {
                MyPortfolioSolution mpSolution = (MyPortfolioSolution)mpNode;
                if (String.Compare(mpSolution.SolutionID, strSolutionID, StringComparison.Ordinal) == 0) return mpSolution;
            }

            if (mpNode.HasChildren)
            {
                foreach (MyPortfolioNode mpChild in mpNode.Children)
                {
                    MyPortfolioSolution mpResult = findSolution(strSolutionID, mpChild);
                    if (mpResult != null)
                    {
                        mpSolutionResult = mpResult;
                        break;
                    }
                }
            }

            return mpSolutionResult;
        }

        //-------------------------------
        // findContainingSolution
        //-------------------------------
        public static MyPortfolioSolution findContainingSolution(MyPortfolioNode mpNode)
        {
            // Climbs Parent links: a solution returns itself, and a null start, or reaching the
            // top without meeting a solution, returns null.
            if (mpNode == null)
            {
                return null;
            }

            if (mpNode is MyPortfolioSolution)
            {
                return (MyPortfolioSolution)mpNode;
            }

            return findContainingSolution(mpNode.Parent);
        }
    }
}
