/*
 * Logs in to the NetSuite web service once per instance and then uses that session to look up
 * customers, add customers and create sales orders. The constructor reads the account, email and
 * password from application settings, first showing a settings dialog if no password is stored. It
 * records success in a flag that callers read through IsConnected. The two sales-order methods
 * walk the "Cust" table of a DataSet, find each customer by exact entityId, and build one order
 * per row from the matching "Ord" rows. They report problems by appending text to a TextBox rather
 * than throwing. After each order is added, AddSalesOrder also moves the matching Outlook mail
 * item to another folder and removes its rows from the ListView. The sales-order methods use
 * m_service without checking the connection flag, so callers must check IsConnected before calling
 * them.
 */
namespace VelroVo.Classes
{
    using VelroVo.com.netsuite.webservices;
    using System;
    using System.Data;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Wraps one logged-in web-service session; every call after the constructor goes through the
    /// same m_service instance and its cookies.
    /// </summary>
    public class SyraLioSuite 
	{   
		/// <summary>
		/// Created only when the constructor gets past the password prompt; it stays null if that
		/// dialog is cancelled or aborted.
		/// </summary>
		private NetSuiteService m_service;
		/// <summary>
		/// Status returned by the login call; only isSuccess is read from it.
		/// </summary>
		private Status m_status;
		/// <summary>
		/// True only after login returned isSuccess; DoesCustExist and addCustomer throw while it
		/// is false.
		/// </summary>
		private bool m_IsConnected = false;

		/// <summary>
		/// When no password is stored, shows the settings dialog; Cancel or Abort ends construction
		/// unconnected. Any other result continues and reads the settings again, so values entered
		/// in the dialog are used. Login failures never escape: an unsuccessful status just leaves
		/// the flag false, and an exception is shown in a message box.
		/// </summary>
		public SyraLioSuite() 	        
		{
            if (Properties.Settings.Default.NS_Pwd.Length == 0)
            {
                Forms.frmNSBuilder frmNS = new Forms.frmNSBuilder();
                DialogResult dResult = frmNS.ShowDialog();
                if (dResult == DialogResult.Cancel || dResult == DialogResult.Abort)
                {
                    m_IsConnected = false;
                    return;
                }
            }

			m_service = new NetSuiteService();
			// The login response sets a session cookie; the container keeps it and sends it with
			// the later search, add and getList calls on this same proxy.
			m_service.CookieContainer = new CookieContainer();

			Passport passport = new Passport();
            passport.email = Properties.Settings.Default.NS_Email;
			RecordRef role = new RecordRef();
			// The role is fixed, so the login only succeeds if the stored email holds that role in
			// the account.
			role.internalId = "3";	// 3 = System Administrator
			passport.role = role;
            passport.password = Properties.Settings.Default.NS_Pwd;
            passport.account = Properties.Settings.Default.NS_Account;
			
            try
            {
                // A rejected login returns a status instead of throwing, so this path shows no
                // message; only IsConnected reveals the failure.
                m_status = m_service.login(passport).status;
                m_IsConnected = m_status.isSuccess;
            }
            catch (Exception ex)
            {
                // Network or SOAP faults land here; the user sees the message and the object stays
                // unconnected.
                MessageBox.Show("Cannot connect to NetSuite. Error Message:" + ex.Message, "NetSuite Logon Trouble...");
                m_IsConnected = false;
            }
        }


        public bool IsConnected 
		{
			get {return m_IsConnected;}
		}

		/// <summary>
		/// Returns true when the search succeeds with at least one match, and false on no match or
		/// on a failed status. Both filters use "contains", so nameValue "Smi" with postalCode "90"
		/// matches a customer "Smith Co" whose zip is "90210". With an empty nameValue no filter is
		/// set at all, postalCode is ignored, and the result is true if any customer exists. A null
		/// nameValue throws at Equals.
		/// </summary>
		public bool DoesCustExist(string nameValue, string postalCode) 
		{
			if (!m_IsConnected) throw new Exception("Must be logged on to NetSuite before attempting a search.");

			CustomerSearchBasic customerSearch = new CustomerSearchBasic();

			SearchStringField entityId = null;
			SearchStringField zipCode = null;

			// The name filter and the zip filter are added together, so a zip is only used when a
			// name is also given.
			if (!nameValue.Equals("")) 
			{
				entityId = new SearchStringField();
				entityId.@operator = SearchStringFieldOperator.contains;
				entityId.operatorSpecified = true;
				entityId.searchValue = nameValue;
			
				zipCode = new SearchStringField();
				zipCode.@operator = SearchStringFieldOperator.contains;
				zipCode.operatorSpecified = true;
				zipCode.searchValue = postalCode;

				customerSearch.entityId = entityId;
				customerSearch.zipCode = zipCode;
			}

			// The basic search object is passed directly; the server returns the first page of
			// matches and its total count.
			SearchResult result = m_service.search(customerSearch);
			if (result.status.isSuccess) 
			{
				// Only the total count decides the result; the first record is cast, but none of
				// its fields are read.
				if (result.totalRecords > 0) 
				{
					Customer customer = (Customer)(result.recordList[0]);
					return true;
				}
				else
					return false;
			} 
			else 
			{
				return false;
			}
		}

        /// <summary>
        /// Builds a customer with HTML email preference, the given phone and one address book
        /// entry, adds it, and returns the new record's internal id. A failed status throws with
        /// every status detail in the message. The country text is matched case-insensitively:
        /// "usa", "United States" or "us" give United States, and "can", "Canada" or "ca" give
        /// Canada. Any other text leaves the country unassigned.
        /// </summary>
        public string addCustomer(string CustName, string Company, string Email, string Address1, string Address2, string City, string ProvState, string sCountry, string PostalCode, string statusKey, string Attention, string Phone)
		{
			if (!m_IsConnected) throw new Exception("Must be logged on to NetSuite before attempting a search.");

			com.netsuite.webservices.Customer cust = new com.netsuite.webservices.Customer();
			cust.companyName = Company;
			cust.entityId = CustName;
			cust.email = Email;
			// The proxy sends a value-type field only when its matching Specified flag is true,
			// which is why each enum or bool here is followed by its flag.
			cust.emailPreference = com.netsuite.webservices.EmailPreference._hTML;
			cust.emailPreferenceSpecified = true;

            RecordRef entityStatus = new RecordRef();

            statusKey = "13";   // Clients
			
			// An empty RecordRef is attached, so no status id is sent with it.
			cust.entityStatus = entityStatus;

            cust.phone = Phone;

			CustomerAddressbook shipAddr = new CustomerAddressbook();
			// The single entry is the default shipping address and is marked explicitly as not the
			// default billing address.
			shipAddr.defaultShipping = true;
			shipAddr.defaultShippingSpecified = true;
			shipAddr.defaultBilling = false;
			shipAddr.defaultBillingSpecified = true;
			// ----------------------------
			shipAddr.label = "Shipping Address";
			shipAddr.addressee = CustName;
			shipAddr.attention = Attention;
			shipAddr.phone = Phone;
			shipAddr.addr1 = Address1;
			shipAddr.addr2 = Address2;
			shipAddr.city = City;
			shipAddr.state = ProvState;
			shipAddr.zip = PostalCode;
            // sCountry must be non-null, because ToUpper is called on it; the two tests are
            // separate ifs, but no input can match both.
            if ((sCountry.ToUpper() == "US") || (sCountry.ToUpper() == "UNITED STATES") || (sCountry.ToUpper() == "USA"))
                shipAddr.country = com.netsuite.webservices.Country._unitedStates;
            if ((sCountry.ToUpper() == "CA") || (sCountry.ToUpper() == "CANADA") || (sCountry.ToUpper() == "CAN"))
                shipAddr.country = com.netsuite.webservices.Country._canada;

			CustomerAddressbookList cabList = new CustomerAddressbookList();
			// One slot, because this method only ever sends the shipping address.
			CustomerAddressbook[] arrCAB = new CustomerAddressbook[1]; // Array of addresses

			arrCAB[0] = shipAddr;

			cabList.addressbook = arrCAB;
			cust.addressbookList = cabList;          

			//$ call API
			WriteResponse resp = m_service.add(cust);
			// On success baseRef carries the new customer's internal id, which is returned as a
			// string.
			if (resp.status.isSuccess) 
			{
				RecordRef record = (RecordRef) resp.baseRef;
				return record.internalId;
			} 
			else 
			{
				throw new Exception("Customer " + CustName + ", was not added to NetSuite.\r\n" + getStatusDetails(resp.status));
			}
		}

		/// <summary>
		/// Formats each status detail as one line "[Code=X] message" followed by "\n"; two details
		/// give two lines. statusDetail must be non-null, because its Length is read.
		/// </summary>
		private string getStatusDetails(Status status) 
		{
			StringBuilder details = new StringBuilder();
			for (int i = 0; i < status.statusDetail.Length; i++) 
			{
				details.Append("[Code=" + status.statusDetail[i].code + "] " + status.statusDetail[i].message + "\n");
			}
			return details.ToString();
		}

        /// <summary>
        /// Creates one sales order for each "Cust" row and returns the new internal ids, each
        /// followed by ", ", for example "101, 102, ". It returns "" if none were added. Rows that
        /// fail are reported in txtErr, which is made visible, and the loop carries on. Each added
        /// order also triggers MoveToOutFld with that row's MoveToOut key. The DataSet needs the
        /// tables "Cust" and "Ord" with the columns read below.
        /// </summary>
        public string AddSalesOrder(ref DataSet ds, ref TextBox txtErr, ref ListView lvOrders, ref ComboBox cboNameSpace, ref ComboBox cboFolderIn, ref ComboBox cboFolderOut)
		{
			DataTable dtCust = ds.Tables["Cust"];
			DataTable dtOrd = ds.Tables["Ord"];

			DataRow[] dataRows = null;

			string SubjectPrefix = "";
          
			com.netsuite.webservices.SalesOrder salesOrder = null;

			SalesOrderItem[] arrOrderItems = null;
			ShipAddress shipAddress = null;
			RecordRef custRef = null;
			RecordRef sendToRef = null;

			CustomerSearch customerSearch = null;
			SearchStringField stringField = null;

			WriteResponse resp = null;
			CustomerSearchBasic basic = null;
			SearchResult result = null;
			RecordRef item = null;

			SalesOrderItemList orderItemList = null;

			string sRet = "";
			string sSubjectDate = "";

			double dblTotQty = 0;
			int itemCount = 0;
			int iPos = 0;

			// Each customer row is handled independently; the working variables are reassigned per
			// row, so nothing carries over from one order to the next.
			foreach (DataRow dr in dtCust.Rows) 
			{
				SubjectPrefix = dr["ShipToName"].ToString();

				// This key must equal "Subject|CreationTime" of an inbox mail item for
				// MoveToOutFld to move it.
				sSubjectDate = dr["MoveToOut"].ToString();

				salesOrder = new SalesOrder();
				resp = null;
				customerSearch = new CustomerSearch();
				stringField = new SearchStringField();
				// "is" requires an exact entityId match, unlike the "contains" search in
				// DoesCustExist.
				stringField.@operator = SearchStringFieldOperator.@is;
				stringField.operatorSpecified = true;
				stringField.searchValue = dr["BillToName"].ToString();

				basic = new CustomerSearchBasic();
				basic.entityId = stringField;
				customerSearch.basic = basic;
				result = m_service.search(customerSearch);
				if (result.status.isSuccess)
				{
					// Exactly one match is required; zero or several matches go to the else branch
					// and no order is created.
					if (result.recordList != null &&  result.recordList.Length == 1)
					{
						custRef = new RecordRef();
						sendToRef = new RecordRef();
						sendToRef.name = "Sales";		// Created By
						sendToRef.internalId = "3";

						custRef.type = RecordType.customer;
						custRef.typeSpecified = true;
						// The order is linked to the found customer by its internal id and
						// entityId.
						custRef.name = ((Customer)result.recordList[0]).entityId;
						custRef.internalId =((Customer)result.recordList[0]).internalId;


				StringCustomFieldRef stringCustomFieldRef = new StringCustomFieldRef();
				stringCustomFieldRef.internalId = "custbody6"; //Check internal value of the custom field
				// The PO number goes into custbody6 and also into otherRefNum below.
				stringCustomFieldRef.value = dr["PO"].ToString();
				ListOrRecordRef listOrRecord = new ListOrRecordRef();
				listOrRecord.typeId = "6";
						listOrRecord.internalId = "35";
                
				listOrRecord.name = "Trilogy – UPS";
				// custbody8 is a select field, so its value is a list reference built from a type
				// id and an internal id.
				SelectCustomFieldRef selCustFieldRef = new SelectCustomFieldRef();
				selCustFieldRef.internalId = "custbody8";
				selCustFieldRef.value = listOrRecord;
                
				// The two custom fields are sent together; reassigning the array replaces any
				// earlier list on this new order.
				salesOrder.customFieldList = new CustomFieldRef[] { stringCustomFieldRef,
                                                    selCustFieldRef };
                
				salesOrder.otherRefNum = dr["PO"].ToString();

				salesOrder.entity = custRef;
				salesOrder.tranDate = new System.DateTime();
				salesOrder.tranDateSpecified = true;

                        salesOrder.orderStatus = SalesOrderOrderStatus._pendingFulfillment;
                        salesOrder.orderStatusSpecified = true;

						shipAddress = new ShipAddress();

						// IsRes must hold a bool; DBNull or any other type throws
						// InvalidCastException and aborts the whole method.
						shipAddress.shipIsResidential = (System.Boolean) dr["IsRes"];
						shipAddress.shipIsResidentialSpecified = true;
						// Only business addresses with a company name get "C/O": ShipToName "Jane
						// Roe" with Company "Acme" gives "Jane Roe C/O Acme". Every other case
						// uses ShipToName alone, and Attention is copied the same way in all three
						// branches.
						if (!(System.Boolean) dr["IsRes"])
						{
							if (dr["Company"].ToString().Length > 0)
							{
						shipAddress.shipAttention = dr["Attention"].ToString();
								shipAddress.shipAddressee = dr["ShipToName"].ToString() + " C/O " + dr["Company"].ToString();
							}
							else
							{
						shipAddress.shipAttention = dr["Attention"].ToString();
								shipAddress.shipAddressee = dr["ShipToName"].ToString();
							}
							
						}
						else
						{
							shipAddress.shipAttention = dr["Attention"].ToString();
							shipAddress.shipAddressee = dr["ShipToName"].ToString();
						}
						
						shipAddress.shipAddr1 = dr["Address1"].ToString();
						shipAddress.shipAddr2 = dr["Address2"].ToString();
						shipAddress.shipCity = dr["City"].ToString();
						shipAddress.shipState = dr["Prov"].ToString();
						shipAddress.shipZip = dr["Zip"].ToString();
						// This comparison is exact and case-sensitive, so only "US", "USA" and
						// "United States" map to United States. Everything else, including "usa"
						// or an empty value, is sent as Canada.
						if ((dr["Country"].ToString() == "US") || (dr["Country"].ToString() == "USA") || (dr["Country"].ToString() == "United States"))
						{
							shipAddress.shipCountry = com.netsuite.webservices.Country._unitedStates;
							shipAddress.shipCountrySpecified = true;
						}
						else
						{
							shipAddress.shipCountry = com.netsuite.webservices.Country._canada;
							shipAddress.shipCountrySpecified = true;
						}
						
				        shipAddress.shipPhone = dr["Phone"].ToString();
				        salesOrder.transactionShipAddress = shipAddress;

						// Picks the "Ord" rows for this customer; the ID is written into the
						// filter unquoted, so it is compared as a number, for example "CustID=5".
						dataRows = dtOrd.Select("CustID=" + dr["ID"].ToString());
						// Two lines per order row plus one shipping line: three order rows give
						// seven slots, with indices 0 to 5 for the item pairs and 6 for shipping.
						arrOrderItems = new SalesOrderItem[dataRows.Length*2 + 1];
						
						// Reset for each customer so that totals and positions do not carry over
						// from the previous order.
						dblTotQty = 0;
						iPos = 0;
						itemCount = 0;

						for (int k = 0; k < dataRows.Length; k++)
						{
							// The running total of every row's Qty later becomes the shipping line
							// quantity.
							dblTotQty += VelroVo.Program.ToDouble(dataRows[k]["Qty"]);
							item = new RecordRef();

							item.type = RecordType.inventoryItem;
							item.typeSpecified = true;
							item.internalId = dataRows[k]["ProdNSID"].ToString();
							itemCount++;
							arrOrderItems[iPos] = new SalesOrderItem();
							arrOrderItems[iPos].item = item;
							arrOrderItems[iPos].quantity = VelroVo.Program.ToDouble(dataRows[k]["Qty"]);
							arrOrderItems[iPos].quantitySpecified = true;
							iPos++;

							// Each order row is sent twice with the same quantity: once as the
							// product item and once as its charge item from ChrgNSID.
							item = new RecordRef();
							item.type = RecordType.inventoryItem;
							item.typeSpecified = true;
							item.internalId = dataRows[k]["ChrgNSID"].ToString();
							itemCount++;
							arrOrderItems[iPos] = new SalesOrderItem();
							arrOrderItems[iPos].item = item;
							arrOrderItems[iPos].quantity = VelroVo.Program.ToDouble(dataRows[k]["Qty"]);
							arrOrderItems[iPos].quantitySpecified = true;
							iPos++;
						}

						// The shipping line goes in the last slot with the summed quantity: rows
						// with Qty 2 and 3 give a shipping quantity of 5.
						item = new RecordRef();
						item.type = RecordType.otherChargeSaleItem;
						item.typeSpecified = true;
						item.internalId = "578";			// NetSuite sales order number for shipping charge.

						arrOrderItems[iPos] = new SalesOrderItem();
						arrOrderItems[iPos].item = item;
						arrOrderItems[iPos].quantity = dblTotQty;		//$ Send One Shipping Charge for entire sales order.
						arrOrderItems[iPos].quantitySpecified = true;

						orderItemList = new SalesOrderItemList();
						orderItemList.item = arrOrderItems; 
						salesOrder.itemList = orderItemList;

				        // Flags the order for printing.
				        salesOrder.toBePrinted = true; 
				        salesOrder.toBePrintedSpecified = true;

						// One add call per customer row; a failed status is reported without
						// stopping the loop.
						resp = m_service.add(salesOrder);
						if (resp.status.isSuccess) 
						{
							// Only a successfully added order has its id appended and its source
							// mail moved, so failed rows stay in the inbox and the ListView.
							sRet += ((RecordRef)resp.baseRef).internalId + ", ";
							
							// Move To OutBox
							MoveToOutFld(sSubjectDate, ref lvOrders, ref cboNameSpace, ref cboFolderIn, ref cboFolderOut);
						} 
						else 
						{
							// Failures keep accumulating in txtErr across rows, because the new
							// text is appended to what is already there.
							txtErr.Text = txtErr.Text + "Customer " + SubjectPrefix + " Sales Order was not added to NetSuite.\r\n" + getStatusDetails(resp.status);
							if (!txtErr.Visible) txtErr.Visible = true;
						} 
					}
					else
					{
						// This message does not name the customer, so several such lines cannot be
						// told apart.
						txtErr.Text = txtErr.Text + "Sales order is not created because 0 or more than 1 customer records found for the entityID of Netixchange given.\r\n";
						if (!txtErr.Visible) txtErr.Visible = true;
					}
				}
				else 
				{
					// A failed search is reported with the search status details, not the add
					// details.
					txtErr.Text = txtErr.Text + "Customer " + SubjectPrefix + ", Sales Order was not added to NetSuite.\r\n" + getStatusDetails(result.status);
					if (!txtErr.Visible) txtErr.Visible = true;
				}											
			}
			// Holds only the ids of orders that were added, in row order.
			return sRet;
		}

		/// <summary>
		/// Reads several inventory items in one getList call, building one typed RecordRef per key.
		/// The response array is returned unchanged.
		/// </summary>
		private ReadResponse[] getInventoryItemList(string[] nsKeys) 
		{
			RecordRef[] arrRecRef = new RecordRef[nsKeys.Length];
			RecordRef recordRef;
            for (int i = 0; i < nsKeys.Length; i++)
            {
                recordRef = new RecordRef();
                recordRef.internalId = nsKeys[i];
                arrRecRef[i] = recordRef;
                arrRecRef[i].type = RecordType.inventoryItem;
                arrRecRef[i].typeSpecified = true;
            }
            ReadResponse[] resp = m_service.getList(arrRecRef);

            return resp;
		}


        /// <summary>
        /// Opens Outlook through COM interop, finds the first mail item in the chosen inbox folder
        /// whose "Subject|CreationTime" equals sSubjectDate, and moves it to the chosen out folder.
        /// It then removes every ListView row whose subitem 17 holds the same key. If no mail
        /// matches, nothing moves, but the rows are still removed.
        /// </summary>
        private void MoveToOutFld(string sSubjectDate, ref ListView lvOrders, ref ComboBox cboNameSpace, ref ComboBox cboFolderIn, ref ComboBox cboFolderOut)
        {
            string sSubjDate = "";    // We will combine Subject + CreationTime (that are unique) to identify a particular record in order to move it to the out where we have found it.
            // Creates a reference to the Order InBox.
            Microsoft.Office.Interop.Outlook.MailItem objMailItem = null;
            Microsoft.Office.Interop.Outlook.Application Application = new Microsoft.Office.Interop.Outlook.Application();
            Microsoft.Office.Interop.Outlook._NameSpace namespace1 = Application.GetNamespace("MAPI");
            Microsoft.Office.Interop.Outlook._Folders Folders = namespace1.Folders;
            // Outlook collections are 1-based, so combo index 0 selects the first store; this only
            // lines up if the combo lists the stores in Outlook's order.
            Microsoft.Office.Interop.Outlook.MAPIFolder NammeSpace = Folders[(object)(cboNameSpace.SelectedIndex + 1)];
            // The in and out folders are looked up by the selected combo text, so both must be
            // direct subfolders of the chosen store.
            Microsoft.Office.Interop.Outlook.MAPIFolder FolderIn = NammeSpace.Folders[cboFolderIn.Items[cboFolderIn.SelectedIndex].ToString()];
            Microsoft.Office.Interop.Outlook.MAPIFolder FolderOut = NammeSpace.Folders[cboFolderOut.Items[cboFolderOut.SelectedIndex].ToString()];

            Microsoft.Office.Interop.Outlook.Items Items = FolderIn.Items;

            int iItem = 0;
            iItem = FolderIn.Items.Count;
            // Walks from the last item down to 1; after a Move the collection shrinks, and the
            // loop stops at the first match.
            for (; iItem > 0; iItem--)
            {
                // Every item reached before a match must be a mail item, or this cast throws.
                objMailItem = (Microsoft.Office.Interop.Outlook.MailItem)FolderIn.Items[iItem];
                // CreationTime.ToString() uses the current culture's format, so the stored key
                // must have been built in the same format to match.
                sSubjDate = objMailItem.Subject + "|" + objMailItem.CreationTime.ToString(); //$ This is how we are identifying a particular records so we can move it to the out where we found it
                if (sSubjDate == sSubjectDate)
                {
                    objMailItem.Move(FolderOut);
                    break;  // Done
                }
            }

            // Now Remove that order from the list view.
            System.Windows.Forms.ListView.SelectedListViewItemCollection SelectedItems;
            SelectedItems = lvOrders.SelectedItems;

            // Runs backwards so that removing a row does not shift the rows still to be checked;
            // all matching rows go, not just the first.
            for (int i = lvOrders.Items.Count - 1; i > -1; i--)
            {
                // Every row must have at least 18 subitems, or the indexer throws.
                if (sSubjectDate == lvOrders.Items[i].SubItems[17].Text)
                    lvOrders.Items.Remove(lvOrders.Items[i]);
            }
        }
        
        /// <summary>
        /// Five public string fields describing one product line, with the quantity kept as text.
        /// </summary>
        public struct PDFProduct
        {
            public string ProdCode;
            public string Colour;
            public string NS_ID;
            public string ChrgCode;
            public string Qty;

        }

        /// <summary>
        /// Same per-row flow as AddSalesOrder, with three differences. The select field's internal
        /// id comes from the "NetSuiteShipVia" default. No shipping-charge line is added, and no
        /// mail is moved. It returns the ids of added orders in the same "id, " format.
        /// </summary>
        public string AddPDFSalesOrder(ref DataSet ds, ref TextBox txtErr, ref ListView lvOrders)
        {
            DataTable dtCust = ds.Tables["Cust"];
            DataTable dtOrd = ds.Tables["Ord"];

            DataRow[] dataRows = null;
            
            string SubjectPrefix = "";

            com.netsuite.webservices.SalesOrder salesOrder = null;

            SalesOrderItem[] arrOrderItems = null;
            ShipAddress shipAddress = null;
            RecordRef custRef = null;
            RecordRef sendToRef = null;

            CustomerSearch customerSearch = null;
            SearchStringField stringField = null;

            WriteResponse resp = null;
            CustomerSearchBasic basic = null;
            SearchResult result = null;
            RecordRef item = null;

            SalesOrderItemList orderItemList = null;

            string sRet = "";
            string sSubjectDate = "";

            double dblTotQty = 0;
            int itemCount = 0;
            int iPos = 0;

            foreach (DataRow dr in dtCust.Rows)
            {
                SubjectPrefix = dr["ShipToName"].ToString();

                sSubjectDate = dr["MoveToOut"].ToString();

                salesOrder = new SalesOrder();
                resp = null;
                customerSearch = new CustomerSearch();
                stringField = new SearchStringField();
                stringField.@operator = SearchStringFieldOperator.@is;
                stringField.operatorSpecified = true;
                stringField.searchValue = dr["BillToName"].ToString();

                basic = new CustomerSearchBasic();
                basic.entityId = stringField;
                customerSearch.basic = basic;
                result = m_service.search(customerSearch);
                if (result.status.isSuccess)
                {
                    if (result.recordList != null && result.recordList.Length == 1)
                    {
                        custRef = new RecordRef();
                        sendToRef = new RecordRef();
                        sendToRef.name = "Sales";		// Created By
                        sendToRef.internalId = "3";

                        custRef.type = RecordType.customer;
                        custRef.typeSpecified = true;
                        custRef.name = ((Customer)result.recordList[0]).entityId;
                        custRef.internalId = ((Customer)result.recordList[0]).internalId;


                        StringCustomFieldRef stringCustomFieldRef = new StringCustomFieldRef();
                        stringCustomFieldRef.internalId = "custbody6"; //Check internal value of the custom field
                        stringCustomFieldRef.value = dr["PO"].ToString();
                        ListOrRecordRef listOrRecord = new ListOrRecordRef();
                        listOrRecord.typeId = "6";
                        // The ship-via id comes from GetDefaultStr instead of a fixed value.
                        listOrRecord.internalId = VelroVo.Program.GetDefaultStr(2, "NetSuiteShipVia");

                        listOrRecord.name = "Trilogy – UPS";
                        SelectCustomFieldRef selCustFieldRef = new SelectCustomFieldRef();
                        selCustFieldRef.internalId = "custbody8";
                        selCustFieldRef.value = listOrRecord;

                        salesOrder.customFieldList = new CustomFieldRef[] { stringCustomFieldRef,
                                                    selCustFieldRef };

                        salesOrder.otherRefNum = dr["PO"].ToString();

                        salesOrder.entity = custRef;
                        salesOrder.tranDate = new System.DateTime();
                        salesOrder.tranDateSpecified = true;

                        salesOrder.orderStatus = SalesOrderOrderStatus._pendingFulfillment;
                        salesOrder.orderStatusSpecified = true;

                        shipAddress = new ShipAddress();

                        shipAddress.shipIsResidential = (System.Boolean)dr["IsRes"];
                        shipAddress.shipIsResidentialSpecified = true;
                        if (!(System.Boolean)dr["IsRes"])
                        {
                            if (dr["Company"].ToString().Length > 0)
                            {
                                shipAddress.shipAttention = dr["Attention"].ToString();
                                shipAddress.shipAddressee = dr["ShipToName"].ToString() + " C/O " + dr["Company"].ToString();
                            }
                            else
                            {
                                shipAddress.shipAttention = dr["Attention"].ToString();
                                shipAddress.shipAddressee = dr["ShipToName"].ToString();
                            }

                        }
                        else
                        {
                            shipAddress.shipAttention = dr["Attention"].ToString();
                            shipAddress.shipAddressee = dr["ShipToName"].ToString();
                        }

                        shipAddress.shipAddr1 = dr["Address1"].ToString();
                        shipAddress.shipAddr2 = dr["Address2"].ToString();
                        shipAddress.shipCity = dr["City"].ToString();
                        shipAddress.shipState = dr["Prov"].ToString();
                        shipAddress.shipZip = dr["Zip"].ToString();
                        if ((dr["Country"].ToString() == "US") || (dr["Country"].ToString() == "USA") || (dr["Country"].ToString() == "United States"))
                        {
                            shipAddress.shipCountry = com.netsuite.webservices.Country._unitedStates;
                            shipAddress.shipCountrySpecified = true;
                        }
                        else
                        {
                            shipAddress.shipCountry = com.netsuite.webservices.Country._canada;
                            shipAddress.shipCountrySpecified = true;
                        }

                        shipAddress.shipPhone = dr["Phone"].ToString();
                        salesOrder.transactionShipAddress = shipAddress;
                        
                        dataRows = dtOrd.Select("CustID=" + dr["ID"].ToString());
                        // Item pairs fill indices 0 to 2n-1; unlike AddSalesOrder, nothing is
                        // written to the final slot.
                        arrOrderItems = new SalesOrderItem[dataRows.Length * 2 + 1];

                        dblTotQty = 0;
                        iPos = 0;
                        itemCount = 0;

                        for (int k = 0; k < dataRows.Length; k++)
                        {
                            dblTotQty += VelroVo.Program.ToDouble(dataRows[k]["Qty"]);
                            item = new RecordRef();
                            
                            item.type = RecordType.inventoryItem;
                            item.typeSpecified = true;
                            item.internalId = dataRows[k]["ProdNSID"].ToString();
                            itemCount++;
                            arrOrderItems[iPos] = new SalesOrderItem();
                            arrOrderItems[iPos].item = item;
                            arrOrderItems[iPos].quantity = VelroVo.Program.ToDouble(dataRows[k]["Qty"]);
                            arrOrderItems[iPos].quantitySpecified = true;
                            iPos++;

                            item = new RecordRef();
                            item.type = RecordType.inventoryItem;
                            item.typeSpecified = true;
                            item.internalId = dataRows[k]["ChrgNSID"].ToString();
                            itemCount++;
                            arrOrderItems[iPos] = new SalesOrderItem();
                            arrOrderItems[iPos].item = item;
                            arrOrderItems[iPos].quantity = VelroVo.Program.ToDouble(dataRows[k]["Qty"]);
                            arrOrderItems[iPos].quantitySpecified = true;
                            iPos++;
                        }


                        orderItemList = new SalesOrderItemList();
                        orderItemList.item = arrOrderItems;
                        salesOrder.itemList = orderItemList;

                        salesOrder.toBePrinted = true;
                        salesOrder.toBePrintedSpecified = true;

                        resp = m_service.add(salesOrder);
                        if (resp.status.isSuccess)
                        {
                            // Success only records the id; the ListView is handled once after the
                            // loop.
                            sRet += ((RecordRef)resp.baseRef).internalId + ", ";
                            
                        }
                        else
                        {
                            txtErr.Text = txtErr.Text + "Customer " + SubjectPrefix + " Sales Order was not added to NetSuite.\r\n" + getStatusDetails(resp.status);
                            if (!txtErr.Visible) txtErr.Visible = true;
                        }
                    }
                    else
                    {
                        txtErr.Text = txtErr.Text + "Sales order is not created because 0 or more than 1 customer records found for the entityID of Netixchange given.\r\n";
                        if (!txtErr.Visible) txtErr.Visible = true;
                    }
                }
                else
                {
                    txtErr.Text = txtErr.Text + "Customer " + SubjectPrefix + ", Sales Order was not added to NetSuite.\r\n" + getStatusDetails(result.status);
                    if (!txtErr.Visible) txtErr.Visible = true;
                }
            }

            // Clears every row after the loop, whether or not each order was added.
            lvOrders.Items.Clear();
            return sRet;
        }
    }

}
