/*
 * Holds update-check state: a task stage, a server flag, meta version and date, and one update
 * item per item type. Cleanup_AfterMetaProcess calls Latest_Version_Cleanup on every item.
 */
using System;
using System.Collections.Generic;


namespace dordaTo
{
    public class Updates_Manager
    {
        public UM_MGR_TASK task;

        public bool server_ok;

        public string meta_ver = "";
        public string meta_date = "";

        // Where the meta file and the zips are, eg. "http://server:port/" (a setting)
        public string server_url = "";

        public List<UM_Update_Item> update_item;

        public UM_Update_Item dordato;
        public UM_Update_Item prod_docs;

        public Updates_Manager()
        {
            this.task = UM_MGR_TASK.INIT;

            this.server_ok = false;

            update_item = new List<UM_Update_Item>();
            // Enum.GetValues yields values in ascending numeric order, so the list follows that
            // order.
            foreach (UM_ITEM_TYPE uit in Enum.GetValues(typeof(UM_ITEM_TYPE)))
            {
                update_item.Add(new UM_Update_Item(uit));
            }

            // These alias list entries. The cast index works only while each enum value equals its
            // list position.
            dordato = update_item[(int)UM_ITEM_TYPE.DORDATO];
            prod_docs = update_item[(int)UM_ITEM_TYPE.PROD_DOCS];
        }

        public void Cleanup_AfterMetaProcess()
        {
            foreach (var item in update_item)
            {
                item.Latest_Version_Cleanup();
            }
        }
    }
}
