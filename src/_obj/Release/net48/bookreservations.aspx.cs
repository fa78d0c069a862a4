/*
 * Builds the book reservations page: two almost identical reservation grids, gvStudents inside
 * udpReser and gvEmployees inside UpdatePanel1, placed into the master page's CapPlaceHolder
 * region. The first instance created fills three static fields, and FrameworkInitialize then sets
 * the string resource pointer, builds the control tree, registers file dependencies and turns on
 * request validation, in that order. Each grid gets its columns from small builder methods added
 * in a fixed order, and each Remarks column uses a template whose text box is filled during data
 * binding through Eval. Both grids send their Update and Delete link clicks to the one inherited
 * gvEmployeesBooks_RowCommand handler.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// library_bookreservations_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class library_bookreservations_aspx : Library_BookReservations, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true at the end of the first constructor run, so the two static fields below are
        /// filled only the first time an instance is created and then shared by every later
        /// instance.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the page's string resource block; FrameworkInitialize hands it to
        /// SetStringResourcePointer, and CreateResourceBasedLiteralControl later reads markup out
        /// of it by offset and length.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the four source files this page depends on; FrameworkInitialize
        /// registers it on each instance so that editing any of those files invalidates the page.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the page's virtual path, fills the shared statics if no earlier instance has done
        /// so, and sets the script timeout for this instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public library_bookreservations_aspx() {
            // Set before anything else because the page uses this path to resolve relative
            // references such as the master page file and the listed dependencies.
            this.AppRelativeVirtualPath = "~/Library/BookReservations.aspx";
            // The check and the assignments below take no lock, so two instances created at the
            // same time may both read the resource; each then writes the same values, and
            // __initialized is set only after both statics are filled.
            if ((global::ASP.library_bookreservations_aspx.@__initialized == false)) {
                global::ASP.library_bookreservations_aspx.@__stringResource = this.@ReadStringResource();
                // The four entries cover the page markup, the master page, the master page's code
                // file and this page's code file; a change to any of them causes the page to be
                // rebuilt.
                string[] dependencies = new string[4];
                dependencies[0] = "~/Library/BookReservations.aspx";
                dependencies[1] = "~/CAPMaster.master";
                dependencies[2] = "~/CAPMaster.master.cs";
                dependencies[3] = "~/Library/BookReservations.aspx.cs";
                object o = this.@GetWrappedFileDependencies(dependencies);
                global::ASP.library_bookreservations_aspx.@__fileDependencies = o;
                global::ASP.library_bookreservations_aspx.@__initialized = true;
            }
            // ScriptTimeout is measured in seconds and applies to this request; the value is set
            // on every instance, not only on the first.
            base.Server.@ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Header style for gvStudents: the gvHeaderStyle CSS class with left-aligned text, applied
        /// to the grid's HeaderStyle object in place.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control3(global::System.Web.UI.WebControls.TableItemStyle @__ctrl) {
            @__ctrl.@CssClass = "gvHeaderStyle";
            @__ctrl.@HorizontalAlign = global::System.Web.UI.WebControls.HorizontalAlign.Left;
        }

        /// <summary>
        /// Row style for gvStudents; it sets only left alignment, so data rows get no CSS class
        /// from here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control4(global::System.Web.UI.WebControls.TableItemStyle @__ctrl) {
            @__ctrl.@HorizontalAlign = global::System.Web.UI.WebControls.HorizontalAlign.Left;
        }

        /// <summary>
        /// First column of gvStudents: shows the PersonCode field of each data item under the
        /// heading "Roll No", at 10 percent width for both the header and the cells.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.BoundField @__BuildControl__control6() {
            global::System.Web.UI.WebControls.BoundField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.BoundField();
            @__ctrl.@DataField = "PersonCode";
            @__ctrl.@HeaderText = "Roll No";
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(10, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(10, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Name column, bound to PersonName. A BoundField reads the field from each row's data
        /// item, and binding fails if the data source has no field by that name.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.BoundField @__BuildControl__control7() {
            global::System.Web.UI.WebControls.BoundField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.BoundField();
            @__ctrl.@DataField = "PersonName";
            @__ctrl.@HeaderText = "Name";
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(13, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(13, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Mobile column, bound to the Mobile field, 10 percent wide.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.BoundField @__BuildControl__control8() {
            global::System.Web.UI.WebControls.BoundField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.BoundField();
            @__ctrl.@DataField = "Mobile";
            @__ctrl.@HeaderText = "Mobile";
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(10, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(10, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Title column, bound to Title at 15 percent; together with the Author column these two
        /// give the book details half of the grid's item width.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.BoundField @__BuildControl__control9() {
            global::System.Web.UI.WebControls.BoundField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.BoundField();
            @__ctrl.@DataField = "Title";
            @__ctrl.@HeaderText = "Title";
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(15, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(15, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Author column, bound to Author, 15 percent wide.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.BoundField @__BuildControl__control10() {
            global::System.Web.UI.WebControls.BoundField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.BoundField();
            @__ctrl.@DataField = "Author";
            @__ctrl.@HeaderText = "Author";
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(15, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(15, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Date column, bound to ReserveDate and formatted with the pattern set below.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.BoundField @__BuildControl__control11() {
            global::System.Web.UI.WebControls.BoundField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.BoundField();
            @__ctrl.@DataField = "ReserveDate";
            @__ctrl.@HeaderText = "Date";
            // hh gives a 12-hour clock and tt gives the current culture's AM or PM designator, so
            // a time of 14:07 shows as 02:07 followed by the PM designator; the day comes before
            // the month whatever the culture.
            @__ctrl.@DataFormatString = "{0:dd/MM/yyyy hh:mm tt}";
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(14, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(14, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Makes the txtRemarks text box for one row of gvStudents; the template calls this once
        /// per data row, and because each GridViewRow is a naming container, the repeated ID stays
        /// unique across rows.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControl__control14() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            @__ctrl.@TemplateControl = this;
            @__ctrl.@ApplyStyleSheetSkin(this);
            @__ctrl.@ID = "txtRemarks";
            // Hooks the handler that fills Text; it runs when the row is data-bound, so the box
            // stays empty until DataBind is called on the grid.
            @__ctrl.@DataBinding += new global::System.EventHandler(this.@__DataBinding__control14);
            return @__ctrl;
        }

        /// <summary>
        /// Fills the Remarks text box of a gvStudents row from the current data item at the moment
        /// that row is bound.
        /// </summary>
        public void @__DataBinding__control14(object sender, global::System.EventArgs e) {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(sender));
            global::System.Web.UI.IDataItemContainer Container;
            Container = ((global::System.Web.UI.IDataItemContainer)(@__ctrl.@BindingContainer));
            // Eval reads Remarks from the data item being bound; Convert.ToString returns an empty
            // string for null and for DBNull, so a missing remark shows an empty box instead of
            // throwing, and numbers or dates are formatted with the current culture.
            @__ctrl.@Text = global::System.Convert.ToString(this.@Eval("Remarks"), global::System.Globalization.CultureInfo.CurrentCulture);
            #line default
            #line hidden
        }

        /// <summary>
        /// Fills one instance of the Remarks item template: whitespace literals placed around the
        /// text box, added to the container in markup order so that the text box is the second
        /// child of the cell.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control13(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                            \r\n                                                "));
            global::System.Web.UI.WebControls.TextBox @__ctrl1 = this.@__BuildControl__control14();
            @__parser.@AddParsedSubObject(@__ctrl1);
            @__parser.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                            "));
        }

        /// <summary>
        /// Remarks column of gvStudents, built as a template column so that each row holds an
        /// editable text box and not plain text.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TemplateField @__BuildControl__control12() {
            global::System.Web.UI.WebControls.TemplateField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TemplateField();
            // No value-extraction method is passed, so the template gives no two-way bound values;
            // a handler that needs the edited remark has to find txtRemarks in the clicked row.
            @__ctrl.@ItemTemplate = new global::System.Web.UI.CompiledBindableTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control13), null);
            @__ctrl.@HeaderText = "Remarks";
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(15, global::System.Web.UI.WebControls.UnitType.Percentage);
            // The header is set to 15 percent but the cells to 13, so the item widths of this grid
            // add up to exactly 100 percent (10+13+10+15+15+14+13+5+5) while the header widths add
            // up to 102.
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(13, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Update link column of gvStudents; clicking a link posts back and raises RowCommand with
        /// the command name set below and, as ButtonField does, the row index as the command
        /// argument.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ButtonField @__BuildControl__control15() {
            global::System.Web.UI.WebControls.ButtonField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ButtonField();
            @__ctrl.@ButtonType = global::System.Web.UI.WebControls.ButtonType.Link;
            @__ctrl.@HeaderText = "Update";
            @__ctrl.@Text = "Update";
            @__ctrl.@ControlStyle.@ForeColor = global::System.Drawing.Color.Blue;
            // The RowCommand handler tells Update from Delete by this exact string, so renaming it
            // here needs the same change in that handler.
            @__ctrl.@CommandName = "Upd";
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(5, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(5, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Delete link column of gvStudents; it works like the Update column but sends the command
        /// name "Del".
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ButtonField @__BuildControl__control16() {
            global::System.Web.UI.WebControls.ButtonField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ButtonField();
            @__ctrl.@ButtonType = global::System.Web.UI.WebControls.ButtonType.Link;
            @__ctrl.@HeaderText = "Delete";
            @__ctrl.@Text = "Delete";
            @__ctrl.@ControlStyle.@ForeColor = global::System.Drawing.Color.Blue;
            @__ctrl.@CommandName = "Del";
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(5, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(5, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Adds the nine gvStudents columns in display order, so the cell indices are 0 code, 1
        /// name, 2 mobile, 3 title, 4 author, 5 date, 6 remarks, 7 update and 8 delete; code that
        /// reads Cells by index depends on this order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control5(global::System.Web.UI.WebControls.DataControlFieldCollection @__ctrl) {
            global::System.Web.UI.WebControls.BoundField @__ctrl1 = this.@__BuildControl__control6();
            @__ctrl.@Add(@__ctrl1);
            global::System.Web.UI.WebControls.BoundField @__ctrl2 = this.@__BuildControl__control7();
            @__ctrl.@Add(@__ctrl2);
            global::System.Web.UI.WebControls.BoundField @__ctrl3 = this.@__BuildControl__control8();
            @__ctrl.@Add(@__ctrl3);
            global::System.Web.UI.WebControls.BoundField @__ctrl4 = this.@__BuildControl__control9();
            @__ctrl.@Add(@__ctrl4);
            global::System.Web.UI.WebControls.BoundField @__ctrl5 = this.@__BuildControl__control10();
            @__ctrl.@Add(@__ctrl5);
            global::System.Web.UI.WebControls.BoundField @__ctrl6 = this.@__BuildControl__control11();
            @__ctrl.@Add(@__ctrl6);
            global::System.Web.UI.WebControls.TemplateField @__ctrl7 = this.@__BuildControl__control12();
            @__ctrl.@Add(@__ctrl7);
            global::System.Web.UI.WebControls.ButtonField @__ctrl8 = this.@__BuildControl__control15();
            @__ctrl.@Add(@__ctrl8);
            global::System.Web.UI.WebControls.ButtonField @__ctrl9 = this.@__BuildControl__control16();
            @__ctrl.@Add(@__ctrl9);
        }

        /// <summary>
        /// Creates gvStudents, stores it in the page field first so the page can reach it, then
        /// sets its appearance, key, columns and command handler.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.GridView @__BuildControlgvStudents() {
            global::System.Web.UI.WebControls.GridView @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.GridView();
            // The field is assigned before the grid is configured, so the field points at this
            // instance while it is still being set up.
            this.@gvStudents = @__ctrl;
            @__ctrl.@TemplateControl = this;
            @__ctrl.@ApplyStyleSheetSkin(this);
            @__ctrl.@ID = "gvStudents";
            @__ctrl.@CssClass = "popupTable";
            // Keeps each row's SlNo value in DataKeys, so the command handler can get the key of
            // the clicked row from DataKeys at the row index without showing SlNo as a column.
            @__ctrl.@DataKeyNames = new string[] {
                    "SlNo"};
            // Only the nine declared columns appear; with automatic columns turned on, every field
            // of the data source would also be added after them.
            @__ctrl.@AutoGenerateColumns = false;
            @__ctrl.@GridLines = global::System.Web.UI.WebControls.GridLines.None;
            // Shown in a single row styled by EmptyDataRowStyle when the bound source has no rows;
            // the grid's header is not rendered in that case.
            @__ctrl.@EmptyDataText = "No reservations";
            @__ctrl.@EmptyDataRowStyle.@CssClass = "profileSubHead";
            @__ctrl.@EmptyDataRowStyle.@BorderWidth = new global::System.Web.UI.WebControls.Unit(0, global::System.Web.UI.WebControls.UnitType.Pixel);
            // The style helpers change the grid's own HeaderStyle and RowStyle objects in place
            // and do not replace them.
            this.@__BuildControl__control3(@__ctrl.@HeaderStyle);
            this.@__BuildControl__control4(@__ctrl.@RowStyle);
            this.@__BuildControl__control5(@__ctrl.@Columns);
            // gvEmployees is wired to the same handler, so the handler must use the sender to know
            // which grid was clicked.
            @__ctrl.@RowCommand += new global::System.Web.UI.WebControls.GridViewCommandEventHandler(this.@gvEmployeesBooks_RowCommand);
            return @__ctrl;
        }

        /// <summary>
        /// Content of udpReser: gvStudents placed between whitespace literals.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control2(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                "));
            global::System.Web.UI.WebControls.GridView @__ctrl1 = this.@__BuildControlgvStudents();
            @__parser.@AddParsedSubObject(@__ctrl1);
            @__parser.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                            "));
        }

        /// <summary>
        /// Creates udpReser and stores it in the page field; its contents are built from the
        /// template below when the panel instantiates it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.UpdatePanel @__BuildControludpReser() {
            global::System.Web.UI.UpdatePanel @__ctrl;
            @__ctrl = new global::System.Web.UI.UpdatePanel();
            this.@udpReser = @__ctrl;
            @__ctrl.@TemplateControl = this;
            // The template is passed as a delegate, so __BuildControl__control2 and with it
            // gvStudents only run when the panel creates its content, not at this line.
            @__ctrl.@ContentTemplate = new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control2));
            @__ctrl.@ID = "udpReser";
            // In Conditional mode the panel is redrawn on a partial postback only when a control
            // inside it caused the postback or when Update is called on it, so changes to
            // gvStudents made from outside need an explicit Update call.
            @__ctrl.@UpdateMode = global::System.Web.UI.UpdatePanelUpdateMode.Conditional;
            return @__ctrl;
        }

        /// <summary>
        /// Header style for gvEmployees, identical to the one gvStudents uses.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control18(global::System.Web.UI.WebControls.TableItemStyle @__ctrl) {
            @__ctrl.@CssClass = "gvHeaderStyle";
            @__ctrl.@HorizontalAlign = global::System.Web.UI.WebControls.HorizontalAlign.Left;
        }

        /// <summary>
        /// Row style for gvEmployees, left alignment only.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control19(global::System.Web.UI.WebControls.TableItemStyle @__ctrl) {
            @__ctrl.@HorizontalAlign = global::System.Web.UI.WebControls.HorizontalAlign.Left;
        }

        /// <summary>
        /// First gvEmployees column: the same PersonCode field as in gvStudents, but with the
        /// heading "Code" in place of "Roll No".
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.BoundField @__BuildControl__control21() {
            global::System.Web.UI.WebControls.BoundField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.BoundField();
            @__ctrl.@DataField = "PersonCode";
            @__ctrl.@HeaderText = "Code";
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(10, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(10, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Name column of gvEmployees, bound to PersonName at 13 percent.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.BoundField @__BuildControl__control22() {
            global::System.Web.UI.WebControls.BoundField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.BoundField();
            @__ctrl.@DataField = "PersonName";
            @__ctrl.@HeaderText = "Name";
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(13, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(13, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Mobile column of gvEmployees.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.BoundField @__BuildControl__control23() {
            global::System.Web.UI.WebControls.BoundField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.BoundField();
            @__ctrl.@DataField = "Mobile";
            @__ctrl.@HeaderText = "Mobile";
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(10, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(10, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Title column of gvEmployees.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.BoundField @__BuildControl__control24() {
            global::System.Web.UI.WebControls.BoundField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.BoundField();
            @__ctrl.@DataField = "Title";
            @__ctrl.@HeaderText = "Title";
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(15, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(15, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Author column of gvEmployees.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.BoundField @__BuildControl__control25() {
            global::System.Web.UI.WebControls.BoundField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.BoundField();
            @__ctrl.@DataField = "Author";
            @__ctrl.@HeaderText = "Author";
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(15, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(15, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Date column of gvEmployees, with the same 12-hour, day-first format as the gvStudents
        /// date column.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.BoundField @__BuildControl__control26() {
            global::System.Web.UI.WebControls.BoundField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.BoundField();
            @__ctrl.@DataField = "ReserveDate";
            @__ctrl.@HeaderText = "Date";
            @__ctrl.@DataFormatString = "{0:dd/MM/yyyy hh:mm tt}";
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(14, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(14, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Text box for the Remarks template of gvEmployees; it has the same ID as the one in
        /// gvStudents, which works because each lives in its own row's naming container.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControl__control29() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            @__ctrl.@TemplateControl = this;
            @__ctrl.@ApplyStyleSheetSkin(this);
            @__ctrl.@ID = "txtRemarks";
            @__ctrl.@DataBinding += new global::System.EventHandler(this.@__DataBinding__control29);
            return @__ctrl;
        }

        /// <summary>
        /// Sets a gvEmployees row's Remarks box from the Remarks field of that row's data item; a
        /// null or DBNull value becomes an empty string.
        /// </summary>
        public void @__DataBinding__control29(object sender, global::System.EventArgs e) {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(sender));
            global::System.Web.UI.IDataItemContainer Container;
            Container = ((global::System.Web.UI.IDataItemContainer)(@__ctrl.@BindingContainer));
            @__ctrl.@Text = global::System.Convert.ToString(this.@Eval("Remarks"), global::System.Globalization.CultureInfo.CurrentCulture);
            #line default
            #line hidden
        }

        /// <summary>
        /// Builds one instance of the gvEmployees Remarks template, with the text box between two
        /// whitespace literals.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control28(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                            \r\n                                                "));
            global::System.Web.UI.WebControls.TextBox @__ctrl1 = this.@__BuildControl__control29();
            @__parser.@AddParsedSubObject(@__ctrl1);
            @__parser.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                            "));
        }

        /// <summary>
        /// Remarks template column of gvEmployees; like the one in gvStudents it has no extraction
        /// method, and its header is 15 percent wide while its cells are 13.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TemplateField @__BuildControl__control27() {
            global::System.Web.UI.WebControls.TemplateField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TemplateField();
            @__ctrl.@ItemTemplate = new global::System.Web.UI.CompiledBindableTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control28), null);
            @__ctrl.@HeaderText = "Remarks";
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(15, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(13, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Update link column of gvEmployees; it uses the same "Upd" command name as gvStudents, so
        /// the command name alone does not tell the two grids apart.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ButtonField @__BuildControl__control30() {
            global::System.Web.UI.WebControls.ButtonField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ButtonField();
            @__ctrl.@ButtonType = global::System.Web.UI.WebControls.ButtonType.Link;
            @__ctrl.@HeaderText = "Update";
            @__ctrl.@Text = "Update";
            @__ctrl.@CommandName = "Upd";
            @__ctrl.@ControlStyle.@ForeColor = global::System.Drawing.Color.Blue;
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(5, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(5, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Delete link column of gvEmployees, sending "Del".
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ButtonField @__BuildControl__control31() {
            global::System.Web.UI.WebControls.ButtonField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ButtonField();
            @__ctrl.@ButtonType = global::System.Web.UI.WebControls.ButtonType.Link;
            @__ctrl.@HeaderText = "Delete";
            @__ctrl.@Text = "Delete";
            @__ctrl.@CommandName = "Del";
            @__ctrl.@ControlStyle.@ForeColor = global::System.Drawing.Color.Blue;
            @__ctrl.@HeaderStyle.@Width = new global::System.Web.UI.WebControls.Unit(5, global::System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.@ItemStyle.@Width = new global::System.Web.UI.WebControls.Unit(5, global::System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        /// <summary>
        /// Adds the gvEmployees columns in the same order and at the same widths as gvStudents, so
        /// the same cell indices apply to both grids.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control20(global::System.Web.UI.WebControls.DataControlFieldCollection @__ctrl) {
            global::System.Web.UI.WebControls.BoundField @__ctrl1 = this.@__BuildControl__control21();
            @__ctrl.@Add(@__ctrl1);
            global::System.Web.UI.WebControls.BoundField @__ctrl2 = this.@__BuildControl__control22();
            @__ctrl.@Add(@__ctrl2);
            global::System.Web.UI.WebControls.BoundField @__ctrl3 = this.@__BuildControl__control23();
            @__ctrl.@Add(@__ctrl3);
            global::System.Web.UI.WebControls.BoundField @__ctrl4 = this.@__BuildControl__control24();
            @__ctrl.@Add(@__ctrl4);
            global::System.Web.UI.WebControls.BoundField @__ctrl5 = this.@__BuildControl__control25();
            @__ctrl.@Add(@__ctrl5);
            global::System.Web.UI.WebControls.BoundField @__ctrl6 = this.@__BuildControl__control26();
            @__ctrl.@Add(@__ctrl6);
            global::System.Web.UI.WebControls.TemplateField @__ctrl7 = this.@__BuildControl__control27();
            @__ctrl.@Add(@__ctrl7);
            global::System.Web.UI.WebControls.ButtonField @__ctrl8 = this.@__BuildControl__control30();
            @__ctrl.@Add(@__ctrl8);
            global::System.Web.UI.WebControls.ButtonField @__ctrl9 = this.@__BuildControl__control31();
            @__ctrl.@Add(@__ctrl9);
        }

        /// <summary>
        /// Creates gvEmployees and stores it in the page field; apart from the first column's
        /// heading it is set up the same way as gvStudents, with SlNo as its data key.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.GridView @__BuildControlgvEmployees() {
            global::System.Web.UI.WebControls.GridView @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.GridView();
            this.@gvEmployees = @__ctrl;
            @__ctrl.@TemplateControl = this;
            @__ctrl.@ApplyStyleSheetSkin(this);
            @__ctrl.@ID = "gvEmployees";
            @__ctrl.@CssClass = "popupTable";
            @__ctrl.@DataKeyNames = new string[] {
                    "SlNo"};
            @__ctrl.@AutoGenerateColumns = false;
            @__ctrl.@GridLines = global::System.Web.UI.WebControls.GridLines.None;
            @__ctrl.@EmptyDataText = "No reservations";
            @__ctrl.@EmptyDataRowStyle.@CssClass = "profileSubHead";
            @__ctrl.@EmptyDataRowStyle.@BorderWidth = new global::System.Web.UI.WebControls.Unit(0, global::System.Web.UI.WebControls.UnitType.Pixel);
            this.@__BuildControl__control18(@__ctrl.@HeaderStyle);
            this.@__BuildControl__control19(@__ctrl.@RowStyle);
            this.@__BuildControl__control20(@__ctrl.@Columns);
            // Same handler as gvStudents; a click in either grid reaches it with that grid as the
            // sender.
            @__ctrl.@RowCommand += new global::System.Web.UI.WebControls.GridViewCommandEventHandler(this.@gvEmployeesBooks_RowCommand);
            return @__ctrl;
        }

        /// <summary>
        /// Content of UpdatePanel1: gvEmployees between whitespace literals.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control17(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                "));
            global::System.Web.UI.WebControls.GridView @__ctrl1 = this.@__BuildControlgvEmployees();
            @__parser.@AddParsedSubObject(@__ctrl1);
            @__parser.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                            "));
        }

        /// <summary>
        /// Creates UpdatePanel1 in Conditional mode, so it refreshes on partial postbacks only for
        /// its own children or an explicit Update call, separately from udpReser.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.UpdatePanel @__BuildControlUpdatePanel1() {
            global::System.Web.UI.UpdatePanel @__ctrl;
            @__ctrl = new global::System.Web.UI.UpdatePanel();
            this.@UpdatePanel1 = @__ctrl;
            @__ctrl.@TemplateControl = this;
            @__ctrl.@ContentTemplate = new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control17));
            @__ctrl.@ID = "UpdatePanel1";
            @__ctrl.@UpdateMode = global::System.Web.UI.UpdatePanelUpdateMode.Conditional;
            return @__ctrl;
        }

        /// <summary>
        /// Builds the content placed into the master page: a block of static markup, udpReser, the
        /// markup for the Employees heading row, UpdatePanel1, then the closing markup of the
        /// table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // Reads 653 characters starting at offset 3136 of the string resource set in
            // FrameworkInitialize; this works only after SetStringResourcePointer has run.
            @__parser.@AddParsedSubObject(this.@CreateResourceBasedLiteralControl(3136, 653, true));
            global::System.Web.UI.UpdatePanel @__ctrl1 = this.@__BuildControludpReser();
            @__parser.@AddParsedSubObject(@__ctrl1);
            // The literals close the first panel's table cell and row, add a header row with the
            // Employees caption and open the cell that holds the second panel, so the two panels
            // end up in separate rows of one table.
            @__parser.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                    </td>\r\n                </tr>\r\n                <tr><td class=\"gvHeaderStyle\"> <b> Employees </b></td> </tr>\r\n              \r\n                <tr>\r\n                    <td>\r\n                        "));
            global::System.Web.UI.UpdatePanel @__ctrl2 = this.@__BuildControlUpdatePanel1();
            @__parser.@AddParsedSubObject(@__ctrl2);
            @__parser.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                        </td> \r\n                </tr>\r\n               \r\n            </table>\r\n        </div>\r\n "));
        }
        
        /// <summary>
        /// Sets up the page: chooses the master page, applies the culture, registers the content
        /// for the master's placeholder and adds a single literal to the page itself.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.library_bookreservations_aspx @__ctrl) {
            // Must be set here, before the master page is loaded; a later change to MasterPageFile
            // throws once the page's PreInit stage has passed.
            @__ctrl.MasterPageFile = "~/CAPMaster.master";
            // Runs before any content is built, so a culture set by an override is already in
            // effect when dates and remarks are formatted during data binding.
            this.@InitializeCulture();
            // Content1 is registered as a template for the master's CapPlaceHolder, so it is built
            // only when the master instantiates that placeholder; the name must match a
            // placeholder in the master page.
            this.@AddContentTemplate("CapPlaceHolder", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.@AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Runs when the page starts its processing and builds everything in a required order
        /// before any life-cycle event runs.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void @FrameworkInitialize() {
            base.@FrameworkInitialize();
            // The resource pointer is set before the tree is built because building Content1 reads
            // its first markup block from this resource.
            this.@SetStringResourcePointer(global::ASP.library_bookreservations_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            // Adds the shared dependency list to this instance.
            this.@AddWrappedFileDependencies(global::ASP.library_bookreservations_aspx.@__fileDependencies);
            // Turns on request validation, so later reads of form, query string or cookie values
            // throw an HttpRequestValidationException when they contain markup-like input.
            base.Request.@ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value in place of a computed one; the page framework uses it to identify
        /// this page type, including in view state checks.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int @GetTypeHashCode() {
            return 46275587;
        }
        
        /// <summary>
        /// Entry point for the request; it passes straight to the base Page, which runs the whole
        /// page life cycle.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void @ProcessRequest(global::System.Web.HttpContext context) {
            base.@ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
