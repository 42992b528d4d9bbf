using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace VelroVo.Forms
{
    public partial class frmProd
    {
        #region FormState Functions
        private void SetIState(FormState CurState)
        {
            switch (CurState)
            {
                case FormState.AddState:
                    tsbINew.Enabled = false;
                    tsbIFirst.Enabled = false;
                    tsbIPrev.Enabled = false;
                    tsbINext.Enabled = false;
                    tsbILast.Enabled = false;
                    tsbIDel.Enabled = false;
                    tsbISave.Enabled = true;
                    if (lstItemCodes.Items.Count > 0) tsbIUndo.Visible = true;
                    lstItemCodes.Enabled = false;
                    break;

                case FormState.EditState:
                    tsbINew.Enabled = false;
                    tsbIFirst.Enabled = false;
                    tsbIPrev.Enabled = false;
                    tsbINext.Enabled = false;
                    tsbILast.Enabled = false;
                    tsbIDel.Enabled = false;
                    tsbISave.Enabled = true;
                    tsbIUndo.Visible = true;
                    lstItemCodes.Enabled = false;
                    break;

                // Default to NavState
                default:
                    m_dtDelItemProds.Rows.Clear();
                    tsbINew.Enabled = true;
                    tsbIFirst.Enabled = (lstItemCodes.SelectedIndex > 0) ? true : false;
                    tsbIPrev.Enabled = (tsbIFirst.Enabled);
                    tsbINext.Enabled = (lstItemCodes.SelectedIndex == (lstItemCodes.Items.Count - 1)) ? false : true;
                    tsbILast.Enabled = (tsbINext.Enabled);
                    tsbIDel.Enabled = true;
                    tsbISave.Enabled = false;
                    tsbIUndo.Visible = false;
                    lstItemCodes.Enabled = true;
                    break;
            }
        }

        private void SetAState(FormState CurState)
        {
            switch (CurState)
            {
                case FormState.AddState:
                    tsbANew.Enabled = false;
                    tsbAFirst.Enabled = false;
                    tsbAPrev.Enabled = false;
                    tsbANext.Enabled = false;
                    tsbALast.Enabled = false;
                    tsbADel.Enabled = false;
                    tsbASave.Enabled = true;
                    if (lstAssemblyCode.Items.Count > 0) tsbAUndo.Visible = true;
                    lstAssemblyCode.Enabled = false;
                    break;

                case FormState.EditState:
                    tsbANew.Enabled = false;
                    tsbAFirst.Enabled = false;
                    tsbAPrev.Enabled = false;
                    tsbANext.Enabled = false;
                    tsbALast.Enabled = false;
                    tsbADel.Enabled = false;
                    tsbASave.Enabled = true;
                    tsbAUndo.Visible = true;
                    lstAssemblyCode.Enabled = false;
                    break;

                // Default to NavState
                default:
                    m_dtDelAssemProds.Rows.Clear();
                    tsbANew.Enabled = true;
                    tsbAFirst.Enabled = (lstAssemblyCode.SelectedIndex > 0) ? true : false;
                    tsbAPrev.Enabled = (tsbAFirst.Enabled);
                    tsbANext.Enabled = (lstAssemblyCode.SelectedIndex == (lstAssemblyCode.Items.Count - 1)) ? false : true;
                    tsbALast.Enabled = (tsbANext.Enabled);
                    tsbADel.Enabled = true;
                    tsbASave.Enabled = false;
                    tsbAUndo.Visible = false;
                    lstAssemblyCode.Enabled = true;
                    break;
            }
        }
        #endregion

        #region Form Control Events
        private void tsbUndo_Click(Object sender, EventArgs e)
        {
            m_State = FormState.CodeState;
            if (lstProdCodes.SelectedIndex == 0)
            {
                if (lstProdCodes.Items.Count > 1) lstProdCodes.SelectedIndex = 1; else lstProdCodes.SelectedIndex = -1;
                m_State = FormState.NavState;
                lstProdCodes.SelectedIndex = 0;
            }
            else if (lstProdCodes.SelectedIndex == (lstProdCodes.Items.Count - 1))
            {
                if (lstProdCodes.Items.Count > 1) lstProdCodes.SelectedIndex = (lstProdCodes.SelectedIndex - 1);
                m_State = FormState.NavState;
                lstProdCodes.SelectedIndex = (lstProdCodes.SelectedIndex + 1);
            }
            else
            {
                if (lstProdCodes.Items.Count > 1) lstProdCodes.SelectedIndex = (lstProdCodes.SelectedIndex - 1);
                m_State = FormState.NavState;
                lstProdCodes.SelectedIndex = (lstProdCodes.SelectedIndex + 1);
            }
            SetState(m_State);
        }

        private void cboPlant_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The plant box is shared: a kit, item or assembly being loaded sets it too, and that is
            // no edit of the product.
            if (m_State == FormState.CodeState || m_KState == FormState.CodeState || m_IState == FormState.CodeState || m_AState == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        private void txtPCode_TextChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        private void txtUPC_TextChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        private void txtPName_TextChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        private void txtPDesc_TextChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        private void updLength_ValueChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        private void updWidth_ValueChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        private void updHeight_ValueChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        private void updWeight_ValueChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        private void cboProdType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        private void cboTariff_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        private void txtCustomsVal_TextChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        private void cboCtryOfOrigin_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        private void cboCat1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        private void cboCat2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        private void cboCat3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        private void updNoOfLabels_ValueChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }

        }

        private void lstKitCodes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_KState != FormState.NavState) return;
            m_KState = FormState.CodeState;

            if (lstKitCodes.SelectedIndex > -1)
            {
                try
                {
                    m_KProdGuid = (Guid)lstKitCodes.SelectedValue;
                    txtID.Text = m_KProdGuid.ToString();
                }
                catch
                {
                    return;
                }

                try
                {
                    SqlCommand cmd = new SqlCommand("[dbo].[GetProdByID]", m_DB.GetConnection());
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = m_DB.ConnectionTimeout;
                    cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                    cmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = m_KProdGuid;
                    cmd.Parameters["@prod_id"].Direction = ParameterDirection.Input;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    if (dt.Rows.Count > 0)
                    {
                        txtKPcode.Text = dt.Rows[0]["PCode"].ToString();
                        txtKUPC.Text = dt.Rows[0]["UPC"].ToString();
                        txtKPName.Text = dt.Rows[0]["PName"].ToString();
                        txtKDesc.Text = dt.Rows[0]["Description"].ToString();


                        if (Program.IsNumeric(dt.Rows[0]["PlantID"])) cboPlant.SelectedValue = (int)dt.Rows[0]["PlantID"]; else cboPlant.SelectedIndex = -1;
                        if (Program.IsNumeric(dt.Rows[0]["ProdType"])) cboKPType.SelectedValue = (int)dt.Rows[0]["ProdType"]; else cboKPType.SelectedIndex = -1;
                        if (Program.IsNumeric(dt.Rows[0]["Tariff"])) cboKTariff.SelectedValue = (int)dt.Rows[0]["Tariff"]; else cboKTariff.SelectedIndex = -1;
                        if (Program.IsNumeric(dt.Rows[0]["ProdCat1"])) cboKCat1.SelectedValue = (int)dt.Rows[0]["ProdCat1"]; else cboKCat1.SelectedIndex = -1;
                        if (Program.IsNumeric(dt.Rows[0]["ProdCat2"])) cboKCat2.SelectedValue = (int)dt.Rows[0]["ProdCat2"]; else cboKCat2.SelectedIndex = -1;
                        if (Program.IsNumeric(dt.Rows[0]["ProdCat3"])) cboKCat3.SelectedValue = (int)dt.Rows[0]["ProdCat3"]; else cboKCat3.SelectedIndex = -1;
                        decimal vv = Program.ToDecimal(dt.Rows[0]["CustomsValue"]);
                        txtKCustVal.Text = vv.ToString("0.00");
                        if (Program.IsNumeric(dt.Rows[0]["OriginCountry"])) cboKCtryOrig.SelectedValue = (int)dt.Rows[0]["OriginCountry"]; else cboKCtryOrig.SelectedIndex = -1;
                        if (Program.IsNumeric(dt.Rows[0]["NoOfLabels"])) updKLblPrintNo.Value = Program.ToInt(dt.Rows[0]["NoOfLabels"].ToString()); else updKLblPrintNo.Value = 0;
                        updKLen.Value = Program.ToInt(dt.Rows[0]["Length"].ToString());
                        updKWidth.Value = Program.ToInt(dt.Rows[0]["Width"].ToString());
                        updKHeight.Value = Program.ToInt(dt.Rows[0]["Height"].ToString());
                        updKWeight.Value = Program.ToInt(dt.Rows[0]["Weight"].ToString());
                        if (dt.Rows[0]["NS_ID"].ToString().Length > 0) txtKNSCode.Text = dt.Rows[0]["NS_ID"].ToString(); else txtKNSCode.Text = "";
                        if (dt.Rows[0]["ChargeCodeID"].ToString().Length > 0) cboKNSChrgCode.SelectedValue = (int)dt.Rows[0]["ChargeCodeID"]; else cboKNSChrgCode.SelectedValue = -1;
                        if (dt.Rows[0]["ID"].ToString().Length > 0) m_KProdGuid = (Guid)dt.Rows[0]["ID"];
                        if (dt.Rows[0]["PD_ID"].ToString().Length > 0) m_KProdDimGuid = (Guid)dt.Rows[0]["PD_ID"];
                        else m_KProdDimGuid = Guid.Empty;

                        cmd = new SqlCommand("[dbo].[GetKitProducts]", m_DB.GetConnection());
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandTimeout = m_DB.ConnectionTimeout;
                        cmd.Parameters.Add("@prod_guid", SqlDbType.UniqueIdentifier).Value = m_KProdGuid;
                        cmd.Parameters["@prod_guid"].Direction = ParameterDirection.Input;
                        da = new SqlDataAdapter(cmd);
                        dgvKit.DataSource = null;  // Unbound while refilled: Mono's grid loses rows a bound table gets after Clear.
                        m_dtKitProds.Rows.Clear();
                        da.Fill(m_dtKitProds);
                        cmd.Connection.Close();

                        if (m_dtKitProds.Rows.Count == 0) tspKit.Items["tsbMakeProd"].Visible = true;
                        else tspKit.Items["tsbMakeProd"].Visible = false;

                        if (dgvKit.DataSource != m_dtKitProds) dgvKit.DataSource = m_dtKitProds;
                    }

                    cmd = new SqlCommand("[dbo].[GetAltProdCodesByProdID]", m_DB.GetConnection());
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = m_DB.ConnectionTimeout;
                    cmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = m_KProdGuid;
                    cmd.Parameters["@prod_id"].Direction = ParameterDirection.Input;
                    da = new SqlDataAdapter(cmd);
                    dt = new DataTable();
                    da.Fill(dt);
                    dgvAltKName.DataSource = dt;

                    cmd = new SqlCommand("[dbo].[GetProdPriceListByProdID]", m_DB.GetConnection());
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = m_DB.ConnectionTimeout;
                    cmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = m_KProdGuid;
                    cmd.Parameters["@prod_id"].Direction = ParameterDirection.Input;
                    da = new SqlDataAdapter(cmd);
                    m_dtKitPrice = new DataTable();
                    da.Fill(m_dtKitPrice);
                    dgvKitPrice.DataSource = m_dtKitPrice;

                    da = null;
                    cmd = null;

                    m_KState = FormState.NavState;
                    SetKState(m_KState);

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error Retrieving Product Data...");
                }
            }
        }
        #endregion

        #region Data Grid Events
        private void EditButton_Click(int iRowIndex)
        {
            Guid ProdGuid = (Guid)dgvKit[0, iRowIndex].Value; // Get the Column 0 (ID) Value as a Guid
            string sMyString = dgvKit[0, iRowIndex].FormattedValue.ToString();

            // Attempt to Find this Prod Code in the Linked List to ensure it's not an assembly
            int idx = lstProdCodes.FindStringExact(sMyString);
            if (idx != -1)
            {
                // Found it, continue on...
                m_State = FormState.CodeState;
                lstProdCodes.SelectedIndex = -1;
                m_State = FormState.NavState;
                lstProdCodes.SelectedValue = ProdGuid;
                tabCtrlProd.SelectedIndex = 0;
            }
            else
            {
                lstKitCodes.SelectedValue = ProdGuid; // Find in list for Prod Kits
            }
        }

        private void DelButton_Click(int iRowIndex)
        {
            try
            {
                Guid guid = (Guid)dgvKit.Rows[iRowIndex].Cells["PI_ID"].Value;
                DataRow[] rows = m_dtKitProds.Select("PI_ID='" + guid.ToString() + "'");
                if (rows.Length > 0)
                {
                    m_dtKitProds.Rows.Remove(rows[0]);
                    rows = null;

                    DataRow dtRow = m_dtDelKitProds.NewRow();
                    dtRow["ItemID"] = guid;

                    m_dtDelKitProds.Rows.Add(dtRow);
                    m_dtDelKitProds.AcceptChanges();

                    if (m_KState == FormState.NavState)
                    {
                        m_KState = FormState.EditState;
                        SetKState(m_KState);
                    }
                }
            }
            catch
            {
                return;
            }
        }

        private void dgvKit_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1)
            {
                switch (e.ColumnIndex)
                {
                    case 10: // "Edit" button
                        EditButton_Click(e.RowIndex);
                        break;

                    case 11: // "Delete" button
                        DelButton_Click(e.RowIndex);
                        break;
                }
            }
        }

        private void dgvKit_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            int iState = 0;
            if (e.RowIndex > -1)
            {
                if (dgvKit.Rows[e.RowIndex].Cells["EditState"].Value.ToString().Length == 0)
                {
                    iState = (int)DBStateValues.Added;
                    if (m_KState == FormState.NavState)
                    {
                        m_KState = FormState.CodeState;
                        dgvKit.Rows[e.RowIndex].Cells["EditState"].Value = (int)DBStateValues.Added;
                        m_KState = FormState.EditState;
                        SetKState(m_KState);
                    }
                }
                else if (Program.ToInt(dgvKit.Rows[e.RowIndex].Cells["EditState"].Value.ToString()) != 0)
                    iState = (int)dgvKit.Rows[e.RowIndex].Cells["EditState"].Value;

                FormState tmpState = m_KState;
                switch (e.ColumnIndex)
                {
                    case 0: // Prod Code
                        if (iState == 0 || iState == 1) // Unchanged or edited
                        {
                            m_KProdItmGuid = (Guid)dgvKit.Rows[e.RowIndex].Cells["PI_ID"].Value;
                            if (iState == 0)
                            {
                                m_KState = FormState.CodeState;
                                dgvKit.Rows[e.RowIndex].Cells["EditState"].Value = (int)DBStateValues.Edited;
                                m_KState = FormState.EditState;
                                SetKState(m_KState);
                            }

                            SqlCommand cmd = new SqlCommand("dbo.GetProdByID", m_DB.GetConnection());
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.CommandTimeout = m_DB.CommandTimeout;
                            cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                            cmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                            cmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = (Guid)dgvKit.Rows[e.RowIndex].Cells["ID"].Value;
                            cmd.Parameters["@prod_id"].Direction = ParameterDirection.Input;
                            SqlDataAdapter da = new SqlDataAdapter(cmd);
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            cmd.Connection.Close();
                            if (dt.Rows.Count > 0)
                            {
                                m_KState = FormState.CodeState;
                                dgvKit.Rows[e.RowIndex].Cells["PName"].Value = dgvKit.Rows[e.RowIndex].Cells["ID"].Value;
                                if (dt.Rows[0]["PD_ID"] != null && dt.Rows[0]["PD_ID"].ToString().Length > 0)
                                    dgvKit.Rows[e.RowIndex].Cells["PD_ID"].Value = (Guid)dt.Rows[0]["PD_ID"];
                                else
                                    dgvKit.Rows[e.RowIndex].Cells["PD_ID"].Value = Guid.NewGuid();

                                dgvKit.Rows[e.RowIndex].Cells["Length"].Value = Program.ToDecimal(dt.Rows[0]["Length"]);
                                dgvKit.Rows[e.RowIndex].Cells["Width"].Value = Program.ToDecimal(dt.Rows[0]["Width"]);
                                dgvKit.Rows[e.RowIndex].Cells["Height"].Value = Program.ToDecimal(dt.Rows[0]["Height"]);
                                dgvKit.Rows[e.RowIndex].Cells["Weight"].Value = Program.ToDecimal(dt.Rows[0]["Weight"]);
                                m_KState = FormState.EditState;
                            }
                        }
                        else
                        {
                            if (dgvKit[e.ColumnIndex, e.RowIndex].Value.ToString() != "00000000-0000-0000-0000-000000000000")
                            {
                                SqlCommand cmd = new SqlCommand("dbo.GetProdByID", m_DB.GetConnection());
                                cmd.CommandType = CommandType.StoredProcedure;
                                cmd.CommandTimeout = m_DB.CommandTimeout;
                                cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                                cmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                                cmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = (Guid)dgvKit[e.ColumnIndex, e.RowIndex].Value;
                                cmd.Parameters["@prod_id"].Direction = ParameterDirection.Input;
                                SqlDataAdapter da = new SqlDataAdapter(cmd);
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                cmd.Connection.Close();
                                if (dt.Rows.Count > 0)
                                {
                                    FormState tmpState1 = m_KState;
                                    m_KState = FormState.CodeState;
                                    dgvKit.Rows[e.RowIndex].Cells["PName"].Value = (Guid)dgvKit.Rows[e.RowIndex].Cells["ID"].Value;
                                    if (dt.Rows[0]["PD_ID"] != null && dt.Rows[0]["PD_ID"].ToString().Length > 0)
                                        dgvKit.Rows[e.RowIndex].Cells["PD_ID"].Value = (Guid)dt.Rows[0]["PD_ID"];
                                    else
                                        dgvKit.Rows[e.RowIndex].Cells["PD_ID"].Value = Guid.NewGuid();

                                    dgvKit.Rows[e.RowIndex].Cells["Length"].Value = Program.ToDecimal(dt.Rows[0]["Length"]);
                                    dgvKit.Rows[e.RowIndex].Cells["Width"].Value = Program.ToDecimal(dt.Rows[0]["Width"]);
                                    dgvKit.Rows[e.RowIndex].Cells["Height"].Value = Program.ToDecimal(dt.Rows[0]["Height"]);
                                    dgvKit.Rows[e.RowIndex].Cells["Weight"].Value = Program.ToDecimal(dt.Rows[0]["Weight"]);
                                    m_KState = tmpState1;
                                }
                            }
                        }
                        break;

                    case 1: // Lookup
                        dgvKit.Rows[e.RowIndex].Cells["ID"].Value = (Guid)dgvKit.Rows[e.RowIndex].Cells["PName"].Value;
                        break;

                    case 3:// Quantity
                        if (Program.ToInt(dgvKit.Rows[e.RowIndex].Cells["EditState"].Value.ToString()) == 0)
                        {
                            m_KState = FormState.CodeState;
                            dgvKit.Rows[e.RowIndex].Cells["EditState"].Value = (int)DBStateValues.Edited;
                            if (tmpState == FormState.NavState)
                            {
                                m_KState = FormState.EditState;
                                SetKState(m_KState);
                            }
                            else m_KState = tmpState;
                        }
                        break;

                    case 4:// Rate
                        if (Program.ToInt(dgvKit.Rows[e.RowIndex].Cells["EditState"].Value.ToString()) == 0)
                        {
                            m_KState = FormState.CodeState;
                            dgvKit.Rows[e.RowIndex].Cells["EditState"].Value = (int)DBStateValues.Edited;
                            if (tmpState == FormState.NavState)
                            {
                                m_KState = FormState.EditState;
                                SetKState(m_KState);
                            }
                            else m_KState = tmpState;
                        }
                        break;
                }
            }
        }

        private void dgvProdKits_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1)
            {
                if (e.ColumnIndex == 3)
                {
                    Guid ProdGuid = (Guid)dgvProdKits[0, e.RowIndex].Value; // Get the Column 0 (ID) Value as a Guid

                    m_KState = FormState.CodeState;
                    lstKitCodes.SelectedIndex = -1;
                    m_KState = FormState.NavState;
                    lstKitCodes.SelectedValue = ProdGuid;
                    tabCtrlProd.SelectedIndex = 1;
                    SetKState(m_KState);
                }
            }
        }

        private void dgvKit_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            int iPreviousRow = (e.Row.Index - 1);
            m_KProdItmGuid = Guid.NewGuid();
            dgvKit.Rows[iPreviousRow].Cells["PI_ID"].Value = m_KProdItmGuid.ToString();
            dgvKit.Rows[iPreviousRow].Cells["Qty"].Value = 1;
            dgvKit.Rows[iPreviousRow].Cells["Sort"].Value = e.Row.Index;
            dgvKit.Rows[iPreviousRow].Cells["EditState"].Value = (int)DBStateValues.Added;
            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        private void dgvKit_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // add this guid to the deleted itemproduct id table
            DataRow dtRow = m_dtDelKitProds.NewRow();      
            dtRow["ItemID"] = (Guid)e.Row.Cells["PI_ID"].Value;

            m_dtDelKitProds.Rows.Add(dtRow);

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }
        #endregion

        #region Field Events
        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void txtKPcode_TextChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        private void txtKUPC_TextChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        private void txtKPName_TextChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        private void txtKDesc_TextChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        private void updKLen_ValueChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        private void updKWidth_ValueChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        private void updKHeight_ValueChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        private void updKWeight_ValueChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        private void cboKPType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        private void cboKTariff_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        private void txtKCustVal_TextChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        private void cboKCtryOrig_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        private void cboKCat1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        private void cboKCat2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        private void cboKCat3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        private void updKLblPrintNo_ValueChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState) return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }
        #endregion

    }
}
