using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;


namespace Proteus.Network
{
    /// <summary>
    /// Class that handles Network Analysis/Calculation/CPM
    /// </summary>
    class NetworkAnalysis
    {
        /// <summary>
        /// These keys share the key space with task row IDs, so no task may use either value as its
        /// RowID.
        /// </summary>
        public object START_NODEID = "<*St*>";		//Special predefined start and end nodes
        public object FINISH_NODEID = "<*Fn*>";
        public DateTime dtNetworkEarlyStart = DateTime.MinValue;			//Used as the user defined time constraints.  Early because if this is filled in, the forward pass is recalculated late.
        public DateTime dtNetworkLateFinish = DateTime.MinValue;				//Late because if this is filled in, teh backwards pass is recalculated early.

        public QSNetworkLinks gLinks = null;						//Links collection
        public QSNetworkNodes gNodes = null;						//Nodes collection

        private CalendarList gCalendars;

        private List<object> gSelectedNodes;						//List of the selected nodes for network calculation
        private ArrayList gAffectedNodes;						//list of those nodes affected by the changes in selected nodes
        private PDSTable gLinksPDSTable;						//copy of pds links table
        private PDSTable gNodesPDSTable;						//copy of pds nodes table
        
        public ArrayList AffectedNodes
        {
            //reads the list, and only re-reads data if it's null (as set by the set)
            get
            {
                // The value is computed once from gSelectedNodes and cached. AnalyzeNetwork sets
                // it to null so the next read recomputes it after new passes.
                if (gAffectedNodes == null)
                    gAffectedNodes = GetAffectedNodes(gSelectedNodes);
                return gAffectedNodes;
            }
            set
            {
                //Set to null to clear selected affected nodes
                gAffectedNodes = value;
            }
        }

        /// <summary>
        /// Re-Build the Node and Links structures as passed by the pdstable
        /// </summary>
        /// <param name="pNodesPDSTable"></param>
        /// <param name="pLinksPDSTable"></param>
        /// <returns></returns>
        public bool ReBuildNodeAndLinkStructure(PDSTable pNodesPDSTable, PDSTable pLinksPDSTable, List<object> pTargetObjects, CalendarList pCalendars)
        {
            bool bShowDebugTrace = false;

            //Set our params. First so they're available in subfunctions
            gCalendars = pCalendars;

            //Try to build up both collections
            bool bSucceeded = true;
            // The order matters. Links look up nodes by key, and the dummy nodes rely on the
            // Initiator and Terminator flags that BuildLinks leaves behind.
            bSucceeded = bSucceeded && BuildNodes(pNodesPDSTable, pTargetObjects);
            if (bSucceeded) bSucceeded = bSucceeded && BuildLinks(pLinksPDSTable);
            if (bSucceeded) bSucceeded = bSucceeded && AddDummyNodes();
            gNodesPDSTable = pNodesPDSTable;
            gLinksPDSTable = pNodesPDSTable;

            //Dump both links and nodes once built
            if (bShowDebugTrace)
            {
                System.Diagnostics.Debug.WriteLine("***** NODES *******: \r\n" + gNodes.ToString());
                System.Diagnostics.Debug.WriteLine("***** LINKS *******: \r\n" + gLinks.ToString());
            }

            //If something failed, gLinks and gNodes are probably in an inconsistent state.
            //caller should call RebuildNodeAndLinkStructure() again

            return bSucceeded;
        }

        /// <summary>
        /// Builds a collection of nodes from the task list.
        /// If function returns true, caller can access collection via gNodes
        /// </summary>
        /// <param name="pPDSTable"></param>
        /// <returns></returns>
        private bool BuildNodes(PDSTable pPDSTable, List<object> pTargetObjects)
        {

            //Creating the array list
            gNodes = new QSNetworkNodes();
            bool bSucceeded = true;
            try
            {
                //Adding the network nodes
                for (int i = 0; i < pPDSTable.Rows.Count; i++)
                {
                    PDSTableRow pdsRow = (PDSTableRow)pPDSTable.Rows[i];

                    double dblTempDuration = pdsRow._WorkDays;
                    QSNetworkNode Nd1 = new QSNetworkNode();

                    Nd1.Key = pdsRow.RowID;
                    Nd1.WorkDays = dblTempDuration;
                    Nd1.dtTargetEarlyStart = DateTime.MinValue;        //Don't want to include time on our target date.  Need it just by itself
                    Nd1.dtTargetLateFinish = DateTime.MinValue;
                    Nd1.dtEarlyStart = DateTime.MinValue;        //Don't want to include time on our target date.  Need it just by itself
                    Nd1.dtEarlyFinish = DateTime.MinValue;
                    Nd1.dtLateStart = DateTime.MinValue;
                    Nd1.dtLateFinish = DateTime.MinValue;
                    // Every node starts as both initiator and terminator. AddLink clears these
                    // flags, so after BuildLinks only nodes with no real predecessor or successor
                    // still have them, and AddDummyNodes links those to START or FINISH.
                    Nd1.Initiator = true;
                    Nd1.Terminator = true;
                    Nd1.SourceRow = pdsRow;

                    //Before we add it to the collection, make sure it's not already there, and make sure it's not our default key (in case the state of the table is bad)
                    if (!gNodes.ContainsKey(Nd1.Key) && Nd1.Key != null) gNodes.Add(Nd1.Key, Nd1);

                }

                //Add our target objects as targets for our routines, so we can evaluate critical path for each target object.
                //NOTE: ALL processing is on the nodes, and NOT the underlying Table Row objects, so we must ensure the links children process first.
                foreach (object obj in pTargetObjects)
                {
                    QSNetworkNode node = null;
                    // Target IDs with no matching node are ignored.
                    bool ok = gNodes.TryGetValue(obj, out node);
                    if (ok)
                    {
                        // A target's own row Start and Finish become its target dates. These pin
                        // its dates in both passes.
                        PDSBaseTableRow row = (PDSBaseTableRow)node.SourceRow;
                        node.dtTargetEarlyStart = row.Start;
                        node.dtTargetLateFinish = row.Finish;
                    }
                }

            }
            catch
            {
                bSucceeded = false;
            }
            //Return our succession
            return bSucceeded;
        }

        /// <summary>
        /// Creates links collection with all the links from the pds links table
        /// Returns false if something fails, in which case the links collection should be in an inconsistent state
        /// and re-calculation should be performed on another call to ReBuildNodeAndLinkStructure()
        /// </summary>
        /// <param name="pPDSTable"></param>
        /// <returns></returns>
        private bool BuildLinks(PDSTable pPDSTable)
        {
            bool bSucceeded = true;
            //Adding our link objects to the links collection
            gLinks = new QSNetworkLinks();
            for (int i = 0; i < pPDSTable.Rows.Count; i++)
            {
                // The loop stops at the first failed row, so gLinks may hold only the links before
                // it.
                if (bSucceeded == false) break;

                //Make sure we have a row we can work with
                PDSTableRow row = (PDSTableRow)pPDSTable.Rows[i];
                // Deleted rows are skipped, because reading fields from a deleted DataRow throws.
                if (row.RowState == DataRowState.Deleted) continue;

                object predObjectID = row[pPDSTable.ColumnPredecessor];
                object succObjectID = row[pPDSTable.ColumnSuccessor];
                // A lag that cannot be converted becomes 0.
                int lag = GeneralUtil.SafeConvertToInt(row[pPDSTable.ColumnLag], 0);

                //Something has been referenced to itself, not good
                if (predObjectID.Equals(succObjectID))
                {
                    // A self-referencing link aborts the whole build immediately, without looking
                    // at the remaining rows.
                    MessageBox.Show(string.Format("The Link {0} has a circular reference and must be changed!", predObjectID.ToString()), "Circular link detected", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                //Make sure both sides of our node exist
                if (gNodes.ContainsKey(predObjectID) && gNodes.ContainsKey(succObjectID))
                {
                    bSucceeded = AddLink(gNodes[predObjectID], gNodes[succObjectID], lag, row) != null;
                }
                else
                {
                    string msgRowBroken = "";
                    msgRowBroken += gNodes.ContainsKey(predObjectID) ? "" : predObjectID + ", ";
                    msgRowBroken += gNodes.ContainsKey(succObjectID) ? "" : succObjectID + ", ";
                    // This removes the trailing ", "; for example "A, B, " becomes "A, B".
                    if (msgRowBroken.Length > 0) msgRowBroken = msgRowBroken.Remove(msgRowBroken.Length - 2);

                    string sMsg = string.Format("Attempt to add link referring to objects that don't exist ('{0}')", msgRowBroken);
                    BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.Warning, sMsg);
                    MessageBox.Show(sMsg, "Inconsistent link(s)", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    bSucceeded = false;
                }


            }   //End of For Loop (all Link rows)

            //Return out success
            return bSucceeded;
        }

        /// <summary>
        /// Look through all the nodes we have and create forward and backward dummy links, so we know where the absolute start and finish are
        /// (this is a convention, other algos don't necessarily have this)
        /// Nodes are a hashtable, so can't use indexing, need an enumerator
        /// </summary>
        /// <returns></returns>
        public bool AddDummyNodes()
        {
            bool bSucceeded = true;
            try
            {
                //Add the dummy start and finish
                QSNetworkNode dummy_nd1 = new QSNetworkNode();
                dummy_nd1.Key = START_NODEID;
                dummy_nd1.WorkDays = 0;
                // Both dummy nodes are created with the flags off, so the loop below never links
                // START or FINISH to themselves.
                dummy_nd1.Initiator = false;
                dummy_nd1.Terminator = false;
                gNodes.Add(START_NODEID, dummy_nd1);

                dummy_nd1 = new QSNetworkNode();
                dummy_nd1.Key = FINISH_NODEID;
                dummy_nd1.WorkDays = 0;
                dummy_nd1.Initiator = false;
                dummy_nd1.Terminator = false;
                gNodes.Add(FINISH_NODEID, dummy_nd1);

                //Go back through the nodes and add the dummy links to any node at the start of a sequence or end of one
                foreach (QSNetworkNode nd in gNodes.Values)
                {
                    if (nd.Initiator)
                        AddLink(gNodes[START_NODEID], nd, 0, null);

                    if (nd.Terminator)
                    {
                        //NOTE: Now, we're only setting the FINISH links to ignore on the reverse pass, during the Forward pass
                        QSNetworkLink pLink = AddLink(nd, gNodes[FINISH_NODEID], 0, null);
                        // Every link into FINISH starts out ignored on the reverse pass.
                        // TraverseNetwork re-enables only those that come out of a target path
                        // node. If AddLink returns null here, the exception is caught and the
                        // method returns false.
                        pLink.IgnoreOnReversePass = true;
                    }

                    //Make sure to reset these dates 
                    dummy_nd1.dtEarlyStart = DateTime.MinValue;
                    dummy_nd1.dtEarlyFinish = DateTime.MinValue;
                }

                //Set our network dates for those two nodes
                gNodes[START_NODEID].dtTargetEarlyStart = dtNetworkEarlyStart;
                gNodes[FINISH_NODEID].dtTargetLateFinish = dtNetworkLateFinish;
            }
            catch (Exception)
            {
                bSucceeded = false;
            }

            return bSucceeded;
        }

        /// <summary>
        /// Creates a new link object and links it to the accompanying Task1 and Task2.  Adds the new Link Object
        /// to the links collection maintained by this module.
        /// </summary>
        /// <param name="Task1">Task being linked to and from</param>
        /// <param name="Task2">Task being linked to and from</param>
        public QSNetworkLink AddLink(QSNetworkNode Task1, QSNetworkNode Task2, int pLag, PDSTableRow pPDSTableRow)
        {
            // A null endpoint returns null without adding anything.
            if (Task1 == null || Task2 == null) return null;

            QSNetworkLink l = new QSNetworkLink();
            // The key depends only on the two endpoints. A second link between the same pair is
            // rejected as a duplicate whatever its link type.
            l.Key = Task1.Key.ToString() + "->" + Task2.Key.ToString();
            l.Lag = pLag;                       //Converted from in function above
            string linkType = "FinishToStart";

            //If this is where we're putting in this value
            if (pPDSTableRow != null && pPDSTableRow.Table.Columns.Contains("LinkType"))
                linkType = pPDSTableRow["LinkType"].ToString();

            //Check to make sure that the LinkType field is a type we're interested in, so that there's no spelling mistakes
            switch (linkType)
            {
                // Every accepted link type wires Task1 to Task2 in the same way, so the passes
                // treat all of them like finish-to-start.
                case "FinishToStart":
                    l.Nd1 = Task1;
                    l.Nd2 = Task2;
                    break;
                case "StartToFinish":
                    l.Nd1 = Task1;
                    l.Nd2 = Task2;
                    break;
                case "FinishToFinish":
                    l.Nd1 = Task1;
                    l.Nd2 = Task2;
                    break;
                case "StartToStart":
                    l.Nd1 = Task1;
                    l.Nd2 = Task2;
                    break;
                default:
                    MessageBox.Show(string.Format("Incorrect Type of Link: {0}", linkType));
                    return null;
            }
            l.SourceRow = pPDSTableRow;

            // On a duplicate key the method returns null, and BuildLinks treats this as a failure.
            if (!gLinks.ContainsKey(l.Key))
            {
                try
                {
                    //Add to the Links Collection
                    gLinks.Add(l.Key, l);

                    //Add the new Link to the forward and reverse linking list of each node
                    Task1.Links_Forw.Add(l);
                    Task2.Links_Rev.Add(l);

                    //Not sure which of these to check, so doing it both ways
                    if (!Task1.Key.Equals(START_NODEID)) Task2.Initiator = false;
                    if (!Task2.Key.Equals(FINISH_NODEID)) Task1.Terminator = false;
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else
            {
                MessageBox.Show(string.Format("Duplicate key ({0})in AddLink", l.Key));
                return null;
            }

            return l;
        }

        /// <summary>
        /// Looks through the object list for nodes
        /// </summary>
        /// <param name="pFromObjectList">List of object IDs</param>
        /// <returns>List of QSNetworkNodes (must be known ahead of time)</returns>
        public List<QSNetworkNode> GetNodeListFromObjectList(List<object> pFromObjectList)
        {
            List<QSNetworkNode> returnList = new List<QSNetworkNode>();

            foreach (object id in pFromObjectList)
            {
                QSNetworkNode node = new QSNetworkNode();
                if (gNodes.TryGetValue(id, out node)) returnList.Add(node);
            }

            return returnList;
        }

        /// <summary>
        /// Given an arraylist of nodes, traverse the network analysis between and including those nodes, if they're in the path
        /// </summary>
        /// <param name="pFromObjectIDList"> If specified, traverse the network dates starting at these nodes, first filtering on those
        /// dates and overriding for ONLY those dates.  If this is not specified, we're hitting the entire schedule </param>
        /// <returns>a value describing the number of nodes traversed</returns>
        public int TraverseNetwork(List<object> pFromObjectIDList, out string pErrorMessage)
        {
            pErrorMessage = "Unknown Error.";
            //handle the starting and ending dates somehow
            bool bValid = false;

            DateTime dtLinkDateToObject = System.DateTime.MinValue;
            DateTime dtLinkDateFromObject = System.DateTime.MinValue;
            DateTime dtNodeLinkObjectStart = System.DateTime.MinValue;
            List<QSNetworkNode> VisitorNodes = new List<QSNetworkNode>();

            QSNetworkNode objVisitor, objLinkedNode;
            int nodecounter = 0;
            bool bOutsideCalendar = false;

            //Start from the requested nodes, or traverse all nodes from the start
            if (pFromObjectIDList != null && pFromObjectIDList.Count > 0)
                VisitorNodes.AddRange(GetNodeListFromObjectList(pFromObjectIDList));
            else
                VisitorNodes.Add(gNodes[START_NODEID]);

            // FINISH is never queued by the loop, so this stop only applies if FINISH was passed
            // in the start list.
            while (VisitorNodes.Count > 0 && !VisitorNodes[0].Equals(gNodes[FINISH_NODEID]))
            {
                objVisitor = VisitorNodes[0];

                bool isStartingNode = objVisitor.Equals(gNodes[START_NODEID]);

                VisitorNodes.RemoveAt(0);


                //Now, if we've hit a target node, save our dates for that node

                //Check to see if this is our target object (in our case, the start)
                if (objVisitor.dtTargetEarlyStart != DateTime.MinValue)
                {
                    objVisitor.dtEarlyStart = objVisitor.dtTargetEarlyStart;
                    objVisitor.dtLateStart = objVisitor.dtTargetEarlyStart;
                    objVisitor.HasTargetDates = true;       //Doesn't change ourcalculations yet.  Something to be filtered on levelling
                    objVisitor.IsInTargetPath = true;       //Don't need to move forward with dates from target path node or continue evaluation on this chain
                    objVisitor.UseLateDates = true;         //Flag so we can use these dates forever (we don't recalculate dates during the reverse pass)
                }

                if (objVisitor.dtTargetLateFinish != DateTime.MinValue)
                {
                    objVisitor.dtEarlyFinish = objVisitor.dtTargetLateFinish;
                    objVisitor.dtLateFinish = objVisitor.dtTargetLateFinish;
                    objVisitor.HasTargetDates = true;       //Doesn't change ourcalculations yet.  Something to be filtered on levelling
                    objVisitor.IsInTargetPath = true;       //Don't need to move forward with dates from target path node or continue evaluation on this chain
                    objVisitor.UseLateDates = true;         //Flag so we can use these dates forever (we don't recalculate dates during the reverse pass)
                }

                //if this is our first (or last) pass, use those dates instead
                dtLinkDateToObject = objVisitor.dtEarlyStart;

                Calendar objCalendar = null;
                if (objVisitor.SourceRow != null && objVisitor.SourceRow.Calendar != null) objCalendar = objVisitor.SourceRow.Calendar;


                foreach (QSNetworkLink Link in objVisitor.Links_Forw)
                {
                    objLinkedNode = Link.Nd2;
                    bool isEndNode = objLinkedNode.Equals(gNodes[FINISH_NODEID]);


                    //If the link comes out of a node in target path, all the children nodes are also  in the target path
                    if (objVisitor.IsInTargetPath)
                    {
                        // Only successors of target path nodes are counted. Nodes reached by more
                        // than one such link are counted once for each link.
                        objLinkedNode.IsInTargetPath = true;
                        if (!isEndNode)
                            nodecounter++;
                    }

                    if (dtLinkDateToObject != DateTime.MinValue)
                    {
                        // START has no duration, so its date passes to its successors unchanged. A
                        // link into FINISH carries the visitor's early finish instead.
                        if (isStartingNode)
                            dtLinkDateFromObject = dtLinkDateToObject;
                        else if (isEndNode)
                            dtLinkDateFromObject = objVisitor.dtEarlyFinish;
                        else
                        {
                            // The offset is the predecessor's work days plus the lag plus one,
                            // cast to int after adding, so fractions are truncated. For example,
                            // WorkDays 2.5 with Lag 1 gives 4.5, which becomes 4 working days from
                            // the visitor's early start.
                            dtLinkDateFromObject = Proteus.Util.GeneralUtil.FindDateXWorkdaysFromDateY(dtLinkDateToObject, objCalendar, (int)(objVisitor.WorkDays + Link.Lag + 1), out bOutsideCalendar);

                            if (bOutsideCalendar)
                            {
                                pErrorMessage = string.Format("Finish date for object '{0}' would fall outside project calendar range.  The link's ID was: '{1}'", objLinkedNode.Key.ToString(), Link.Key.ToString());
                                return -1;
                            }
                        }
                    }
                    else
                    {
                        // do something - this is the case where the Parent has no dates
                        dtLinkDateFromObject = System.DateTime.MinValue;
                    }
                    dtNodeLinkObjectStart = objLinkedNode.dtEarlyStart;

                    // The forward pass keeps the latest date offered by any predecessor, or
                    // accepts the first one when the node has none yet. Once a node has had its
                    // own outgoing links processed it is only updated and queued again when a
                    // later predecessor offers a strictly later date.
                    bValid = (dtLinkDateFromObject >= dtNodeLinkObjectStart) || (dtNodeLinkObjectStart == DateTime.MinValue);
                    if (objLinkedNode.ForwardPassComplete && dtLinkDateFromObject <= dtNodeLinkObjectStart)
                        bValid = false;

                    //Don't need to perform the updating on the end node, before we enqueue it below
                    if (dtLinkDateFromObject != DateTime.MinValue & bValid)
                    {
                        objLinkedNode.dtEarlyStart = dtLinkDateFromObject;

                        if (isEndNode)
                            objLinkedNode.dtEarlyFinish = dtLinkDateFromObject;
                        else
                        {
                            // The early finish is WorkDays working days from the new early start.
                            // The calendar used is the visitor's, not the linked node's; the
                            // reverse pass uses the linked node's.
                            objLinkedNode.dtEarlyFinish = Proteus.Util.GeneralUtil.FindDateXWorkdaysFromDateY(dtLinkDateFromObject, objCalendar, (int)objLinkedNode.WorkDays, out bOutsideCalendar);

                        if (bOutsideCalendar)
                        {
                                pErrorMessage = string.Format("Finish date for object '{0}' would fall outside project calendar range.  The link's ID was: '{1}'", objLinkedNode.Key.ToString(), Link.Key.ToString());
                            return -1;
                        }
                    }
                    }
                    //Queue the node for future traversal if the above worked
                    if (bValid && !isEndNode)
                        VisitorNodes.Add(objLinkedNode);

                    //If the link coming out of this node was the final out of the small tree, we can restore it for use in the backwards pass
                    //NOTE: For instance A -> B, B -> End, B -> F, F -> End.  Link B -> End would be ignored on the reverse pass.
                    if (isEndNode && objVisitor.IsInTargetPath)
                        Link.IgnoreOnReversePass = false;
                }
                objVisitor.ForwardPassComplete = true;


            }
            // The late dates of FINISH are seeded from its early dates, and the reverse pass
            // starts from these.
            gNodes[FINISH_NODEID].dtLateStart = gNodes[FINISH_NODEID].dtEarlyStart;
            gNodes[FINISH_NODEID].dtLateFinish = gNodes[FINISH_NODEID].dtEarlyFinish;
            gNodes[FINISH_NODEID].IsInTargetPath = false;       //Since all paths that went INTO the finish node were tagged for targetPath, the last one (chronologically) tagged it, so we need to remove this one

            return nodecounter;
        }

        /// <summary>
        /// Analyze the path from the network returning the dates to the calling function
        /// </summary>
        public int TraverseNetworkReverse(out string pErrorMessage)
        {
            pErrorMessage = "Unknown Error";
            bool bValid = false;
            DateTime dtLinkDateToObject = System.DateTime.MinValue;
            DateTime dtLinkDateFromObject = System.DateTime.MinValue;
            DateTime dtNodeLinkObjectStart = System.DateTime.MinValue;
            List<QSNetworkNode> VisitorNodes = new List<QSNetworkNode>();

            QSNetworkNode objFinishNode = gNodes[FINISH_NODEID];
            VisitorNodes.Add(objFinishNode);

            //Just traverse all nodes
            QSNetworkNode objVisitor, objLinkedNode;
            int nodecounter = 0;
            bool bOutsideCalendar = false;
            // This runs until the queue is empty. START is never queued, so the walk ends when
            // every path has reached it or been rejected.
            while (VisitorNodes.Count > 0)
            {
                objVisitor = VisitorNodes[0];
                bool isEndNode = objVisitor.Equals(gNodes[FINISH_NODEID]);
                VisitorNodes.RemoveAt(0);
                //if this is our first (or last) pass, use those dates instead
                dtLinkDateToObject = objVisitor.dtLateFinish;

                foreach (QSNetworkLink Link in objVisitor.Links_Rev)
                {
                    //Sometimes we set links to be ignored on the reverse pass...
                    //We know a link was set to be ignored ONLY if one of the linked nodes was in the target path
                    //AND the other wasn't.
                    //NOTE: For instance A -> B, B -> End, B -> F, F -> End.  Link B -> End would be ignored on the reverse pass.
                    if (!Link.IgnoreOnReversePass)
                    {

                        objLinkedNode = Link.Nd1;
                        bool isStartingNode = objLinkedNode.Equals(gNodes[START_NODEID]);

                        //If objVisitor is our end node, or the origin of a link that is in our path
                        bool bContinueProcessing = isEndNode || objVisitor.IsInTargetPath;
                        if (bContinueProcessing)
                        {
                            objLinkedNode.IsInTargetPath = true;
                            if (!isStartingNode && !objLinkedNode.HasTargetDates)
                                nodecounter++;
                        }

                        //This lets us override our default behavior (evaluating the LATE dates, instead of the EARLY dates) for the REVERSE pass.   Any node that will only use Early dates and will be shifted by the algo
                        //into some extreme time on the schedule based on the user preferences.
                        // So does a node the forward pass gave no early dates (one reached only through a
                        // successor), as the node comparer sorts it.
                        if (objVisitor.UseLateDates || objLinkedNode.dtEarlyStart == DateTime.MinValue)
                            objLinkedNode.UseLateDates = true;


                        //Get all our calendar items for this pass
                        Calendar objCalendar = null;
                        // The calendar is the predecessor's own, the node whose late dates are
                        // being computed.
                        if (objLinkedNode.SourceRow != null && objLinkedNode.SourceRow.Calendar != null) objCalendar = objLinkedNode.SourceRow.Calendar;

                        //So, first time through, only the first link (I believe, at the end) contains a parent, so general logic will always pass with dtLinkDate = MinValue, jsut by checking for that
                        //first flag

                        if (dtLinkDateToObject != DateTime.MinValue)
                        {
                            // A link out of FINISH or into START adds no duration, so the late
                            // date passes through unchanged.
                            if (isEndNode || isStartingNode)
                                dtLinkDateFromObject = dtLinkDateToObject;
                            else
                            {
                                // The offset here is minus the successor's own work days and the
                                // lag; the +1 and -1 cancel. For example, with WorkDays 3 and Lag
                                // 2 the predecessor's late finish is taken 5 working days before
                                // the successor's late finish.
                                dtLinkDateFromObject = Proteus.Util.GeneralUtil.FindDateXWorkdaysFromDateY(dtLinkDateToObject, objCalendar, -(int)(objVisitor.WorkDays + Link.Lag) + 1 - 1, out bOutsideCalendar);

                                if (bOutsideCalendar)
                                {
                                    pErrorMessage = string.Format("Start date for object '{0}' would fall outside project calendar range.  The link's ID was: '{1}'", objLinkedNode.Key.ToString(), Link.Key.ToString());
                                    return -1;
                                }
                            }
                        }
                        else
                        {
                            // do something - this is the case where the Parent has no dates
                            dtLinkDateFromObject = System.DateTime.MinValue;
                        }
                        // This holds the linked node's current late finish, not its start.
                        dtNodeLinkObjectStart = objLinkedNode.dtLateFinish;

                        //This is the decider between whether we should include this node in the dates recalculated or not on the backwards pass.
                        //Generall, basic logic for predecessors (where objLinkedDate is between the LateStart and the EarlyStart, the date will be overridden.
                        //Then, we have some special cases.
                        //First, if the even isn't date limited and the LateStart is greater than the calculated date for a predecessor, then we know that the task is flexible
                        //and we can move it back (which is what we want).
                        //Second, if the task has a MinDate and MaxDate (like a Date Constraint), we want to allow it to be edited if its date is within the min and max constrained dates
                        //so we can jump back and forth between critical path one and critical path two as needed to shift these tasks in time.
                        bValid = (dtLinkDateFromObject <= dtNodeLinkObjectStart) || (dtNodeLinkObjectStart == DateTime.MinValue) || (objLinkedNode.HasTargetDates);
                        if (bValid && dtLinkDateFromObject != DateTime.MinValue)
                        {
                            //Unless this is an event with RetainerDates (which allows us to specify earliest AND latest dates, so we can see how the rest of the tasks counteract it)
                            if (!objLinkedNode.HasTargetDates)
                            {
                                //The date should go wherever the link says it should go
                                objLinkedNode.dtLateFinish = dtLinkDateFromObject;

                                //And unless this is the Starting node of the network (special case since duration is 0, neither the linked node or the objVisitor has any duration/time to put in
                                if (isStartingNode)
                                    objLinkedNode.dtLateStart = dtLinkDateFromObject;
                                else
                                {
                                    //Reverse pass - so this calculates duration backwards so we can place the item's start at the right place (late occurrence after being pushed our by successors)
                                    objLinkedNode.dtLateStart = Proteus.Util.GeneralUtil.FindDateXWorkdaysFromDateY(dtLinkDateFromObject, objCalendar, (int)(-objLinkedNode.WorkDays + 1), out bOutsideCalendar);

                                    if (bOutsideCalendar)
                                    {
                                        pErrorMessage = string.Format("Start date for object '{0}' would fall outside project calendar range.  The link's ID was: '{1}'", objLinkedNode.Key.ToString(), Link.Key.ToString());
                                        return -1;
                                    }
                                }
                            }
                        }

                        //The start node is never queued for further traversal
                        if (isStartingNode)
                            bValid = false;


                        //Queue the node for future traversal if the above worked
                        if (bValid)
                        {
                            VisitorNodes.Add(objLinkedNode);
                        }
                    }
                }
                objVisitor.BackwardPassComplete = true;


            }
            // START takes its early dates from the late dates the reverse pass found for it.
            gNodes[START_NODEID].dtEarlyStart = gNodes[START_NODEID].dtLateStart;
            gNodes[START_NODEID].dtEarlyFinish = gNodes[START_NODEID].dtLateFinish;
            gNodes[START_NODEID].IsInTargetPath = false;        //Line this up with the finish critical path name we're doing with the reverse path

            return nodecounter;
        }

        /// <summary>
        /// Returns a sorted list of those nodes that were affected by network recalculation, but that were not
        /// a start or finsih node.  The underlying table row objects that these nodes refer to should
        /// be edited from the results foud within this array, instead of from the dateLinker portion
        /// (which we assume is completely detached after analyzing)
        /// </summary>
        /// <returns></returns>
        public ArrayList GetAffectedNodes(List<object> pIgnoreTheseObjects)
        {
            ArrayList list = GetSortedAnalyzedArrayList();
            ArrayList affectedNodes = new ArrayList();
            foreach (QSNetworkNode node in list)
            {
                // A node counts as affected only if a pass marked it in the target path. The dummy
                // nodes and the nodes listed to ignore are left out.
                bool wasAffected = node.IsInTargetPath;

                if (node.Key.Equals(START_NODEID) || node.Key.Equals(FINISH_NODEID))
                    wasAffected = false;

                if (pIgnoreTheseObjects != null && pIgnoreTheseObjects.Contains(node.Key))
                    wasAffected = false;

                if (wasAffected)
                    affectedNodes.Add(node);
            }

            return affectedNodes;
        }

        /// <summary>
        /// Displays the gNodes object in text format (via the debugger and the Output Tabs
        /// </summary>
        /// <param name="pHeaderText">If specified, will be put before all the nodes, after one  return</param>
        public void DumpNodeListForDebugging(string pHeaderText)
        {
            if (!string.IsNullOrEmpty(pHeaderText))
                System.Diagnostics.Debug.WriteLine(pHeaderText);

            foreach (QSNetworkNode nd in GetSortedAnalyzedArrayList())
            {
                System.Diagnostics.Debug.WriteLine(nd.ToString());
            }
        }

        public string GetAnalyzedDatesText(bool pCriticalPathOnly, List<object> pIgnoreTheseObjects, int pMaxNoOfItems)
        {

            //ID, Start Date, Finish Date
            if (pMaxNoOfItems <= 0) return "";

            string text = "";
            ArrayList affectedNodes = AffectedNodes;
            int counter = 0;
            foreach (QSNetworkNode node in affectedNodes)
            {
                if (counter++ <= pMaxNoOfItems)
                    text += string.Format("{0} ({1:d} - {2:d})\r\n", node.Key.ToString(), node.StartDate, node.FinishDate);
                else
                {
                    // The total in this note counts all affected nodes, not only the ones already
                    // listed.
                    text += string.Format("...more (total of {0})...", affectedNodes.Count);
                    break;
                }
            }

            return text;
        }

        /// <summary>
        /// Returns a sorted array list from the gNodes object, which is
        /// helpful, since gNodes is a hashtable
        /// </summary>
        /// <returns></returns>
        public ArrayList GetSortedAnalyzedArrayList()
        {
            //Get our arrays. which gets us where we want to go
            QSNetworkNode[] NodeArray = new QSNetworkNode[gNodes.Count];
            // The values are copied into a new list, so sorting it does not change gNodes. The
            // order comes from QSNetworkNodeComparer.
            gNodes.Values.CopyTo(NodeArray, 0);

            ArrayList arrList = new ArrayList();
            arrList.AddRange(NodeArray);
            arrList.Sort(new QSNetworkNodeComparer());
            return arrList;
        }

        /// <summary>
        /// Writes out the changes in gNodes to the underling pds row's.
        /// Only afffects nodes that the algorithm detected as having been affected.
        /// </summary>
        /// <returns></returns>
        public bool CommittChanges()
        {
            foreach (QSNetworkNode kp in AffectedNodes)
            {
                //Don't eidt the start/endd nodes, and only edit those with a start/finish value we want to use
                if (kp.Key.Equals(START_NODEID) || kp.Key.Equals(FINISH_NODEID) || kp.StartDate == DateTime.MinValue || kp.FinishDate == DateTime.MinValue)
                    continue;

                //Now run commitment on this row
                ((PDSBaseTableRow)kp.SourceRow).Start = kp.StartDate;
                ((PDSBaseTableRow)kp.SourceRow).Finish = kp.FinishDate;

                kp.SourceRow._EarlyStart = kp.dtEarlyStart;
                kp.SourceRow._EarlyFinish = kp.dtEarlyFinish;
                kp.SourceRow._LateStart = kp.dtLateStart;
                kp.SourceRow._LateFinish = kp.dtLateFinish;
            }

            return true;
        }

        /// <summary>
        /// A function that loosely encapsulates the two major logic components of the network algorithm
        /// </summary>
        public bool AnalyzeNetwork(List<object> pFromObjectIDList, DateTime pNetworkStartDate, DateTime pNetworkFinishDate, bool pShowDebugTrace)
        {
            //******* Analyze the network ***************

            //Clear out the affected nodes, so we make sure to recalculate them in the forward pass
            gSelectedNodes = pFromObjectIDList;
            // The selected nodes are stored before the cache is cleared, because the next read of
            // AffectedNodes recomputes from them and leaves them out.
            AffectedNodes = null;

            //If in debug mode, should we show messages?
            pShowDebugTrace = false;
            if (pShowDebugTrace)
            {
               System.Diagnostics.Debug.WriteLine("*********** Nodes ***********:\r\n" + gNodes.ToString());
               System.Diagnostics.Debug.WriteLine("*********** Links ***********:\r\n" + gLinks.ToString());
            }

            //If there aren't any item in the FromList
            if (pFromObjectIDList == null)
            {
                gNodes[START_NODEID].dtTargetEarlyStart = dtNetworkEarlyStart;
                gNodes[START_NODEID].dtTargetLateFinish = dtNetworkEarlyStart;
                gNodes[FINISH_NODEID].dtTargetEarlyStart = dtNetworkLateFinish;
                gNodes[FINISH_NODEID].dtTargetLateFinish = dtNetworkLateFinish;
            }

            //Now analyze the network
            string sMessage = "";
            // A negative count means a date fell outside a calendar. The message describes which
            // node and link caused it.
            int iNoOfNodesForwardPass = TraverseNetwork(pFromObjectIDList, out sMessage);
            if (iNoOfNodesForwardPass < 0)
            {
                MessageBox.Show(sMessage, "Error during network analysis (forward pass)", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            //Debug Dump
            if (pShowDebugTrace) DumpNodeListForDebugging("After First Forward Pass: **********************");

            //now, run it again in reverse :)
            int iNoOfNodesReverse = TraverseNetworkReverse(out sMessage);
            if (iNoOfNodesReverse < 0)
            {
                MessageBox.Show(sMessage, "Error during network analysis (backward pass)", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            iNoOfNodesForwardPass += iNoOfNodesReverse;

            //Debug Dump
            if (pShowDebugTrace) DumpNodeListForDebugging("After Reverse Pass: **********************");


            //*************** End of Analyze Network **************

            return true;
        }

    }
}
