<%@ Control Language="C#" Inherits="Welririx.Resources.BudgetNumberSetupLookup" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:SearchGridLayout ID="sglBudgetNumber" runat="server">
  <wx:Label ID="lblBudgetNumber" runat="server" Text="Status" />
  <asp:DropDownList ID="ddbStatus" runat="server">
    <asp:ListItem>Active</asp:ListItem>
    <asp:ListItem>Expired</asp:ListItem>
    <asp:ListItem>All</asp:ListItem>
  </asp:DropDownList>
</wx:SearchGridLayout>
<wx:UserControlContainer ID="uccBudgetNumber" runat="server">
  <wx:Grid ID="gridBudgetNumber" runat="server">
    <Columns>
      <wx:GridColumn ID="gcBudgetNumberKey" Title="Key" Bind="BudgetNumber.BudgetNumberKey" />
      <wx:GridColumn ID="gcCode" Title="Code" Bind="BudgetNumber.Code" />
      <wx:GridColumn ID="gcDescription" Title="Description" Bind="BudgetNumber.Description" />
    </Columns>
  </wx:Grid>
</wx:UserControlContainer>
