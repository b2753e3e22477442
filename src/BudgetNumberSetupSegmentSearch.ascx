<%@ Control Language="C#" Inherits="Welririx.Resources.BudgetNumberSetupSegmentSearch" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:SearchGridLayout ID="sglBudgetSegment" runat="server">
  <wx:EditBox ID="ebCode" runat="server" />
  <wx:EditBox ID="ebDescription" runat="server" />
  <wx:CheckBox ID="ckEffectiveOnly" runat="server" Text="Effective only" />
  <wx:Grid ID="sGrid" runat="server">
    <Columns>
      <wx:GridColumn ID="Code" Title="Code" />
      <wx:GridColumn ID="Description" Title="Description" />
      <wx:GridColumn ID="EffectiveDate" Title="Effective" />
      <wx:GridColumn ID="ExpireDate" Title="Expires" />
    </Columns>
  </wx:Grid>
</wx:SearchGridLayout>
