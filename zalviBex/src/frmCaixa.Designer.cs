#pragma warning disable 1591

using Singletons;

namespace zalviBex
{
    public partial class frmCaixa : DevExpress.XtraEditors.XtraForm
    {
        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte do Designer - não modifique 
        /// o conteúdo deste método com o editor de códigos.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCaixa));
            this.txtEntrada = new System.Windows.Forms.TextBox();
            this.labelControl = new DevExpress.XtraEditors.LabelControl();
            this.lblFuncionario = new System.Windows.Forms.Label();
            this.lblCaption = new System.Windows.Forms.Label();
            this.lblData = new System.Windows.Forms.Label();
            this.timerRelogio = new System.Windows.Forms.Timer(this.components);
            this.lblHora = new System.Windows.Forms.Label();
            this.lblEntrada = new System.Windows.Forms.Label();
            this.lblPeso = new System.Windows.Forms.Label();
            this.customerLabel = new System.Windows.Forms.Label();
            this.lblDesconto = new System.Windows.Forms.Label();
            this.lblTroco = new System.Windows.Forms.Label();
            this.lblCliente = new System.Windows.Forms.Label();
            this.lblCursor = new System.Windows.Forms.Label();
            this.timerCursor = new System.Windows.Forms.Timer(this.components);
            this.totalLabel = new System.Windows.Forms.Label();
            this.picSeparador = new System.Windows.Forms.PictureBox();
            this.iconPictureBox = new System.Windows.Forms.PictureBox();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.picFundo = new System.Windows.Forms.PictureBox();
            this.receiptRollControl = new zalviBex.Controles.CtrlBobina();
            this.itemsGrid = new DevExpress.XtraGrid.GridControl();
            this.itemsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCodigo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescricao = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize) (this.picSeparador)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.iconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.logoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.picFundo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.itemsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.itemsView)).BeginInit();
            this.SuspendLayout();
            // 
            // txtEntrada
            // 
            this.txtEntrada.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(17444), ArrayIndexHelper.GetArrayIndex(17448));
            this.txtEntrada.Name = StringTable.LookupName(37351);
            this.txtEntrada.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(17452), ArrayIndexHelper.GetArrayIndex(17456));
            this.txtEntrada.TabIndex = ArrayIndexHelper.GetArrayIndex(17460);
            this.txtEntrada.Visible = ArrayIndexHelper.GetArrayIndex(17464) != 0;
            this.txtEntrada.WordWrap = ArrayIndexHelper.GetArrayIndex(17468) != 0;
            // 
            // labelControl
            // 
            this.labelControl.Appearance.Font = new System.Drawing.Font(StringTable.LookupName(7674), ArrayIndexHelper.GetArrayFloat(17472), (System.Drawing.FontStyle) ArrayIndexHelper.GetArrayIndex(17476), (System.Drawing.GraphicsUnit) ArrayIndexHelper.GetArrayIndex(17480), (byte) ArrayIndexHelper.GetArrayIndex(17484));
            this.labelControl.Appearance.TextOptions.HAlignment = (DevExpress.Utils.HorzAlignment) ArrayIndexHelper.GetArrayIndex(17488);
            this.labelControl.AutoSizeMode = (DevExpress.XtraEditors.LabelAutoSizeMode) ArrayIndexHelper.GetArrayIndex(17492);
            this.labelControl.BorderStyle = (DevExpress.XtraEditors.Controls.BorderStyles) ArrayIndexHelper.GetArrayIndex(17496);
            this.labelControl.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(17500), ArrayIndexHelper.GetArrayIndex(17504));
            this.labelControl.Name = StringTable.LookupName(9924);
            this.labelControl.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(17508), ArrayIndexHelper.GetArrayIndex(17512));
            this.labelControl.TabIndex = ArrayIndexHelper.GetArrayIndex(17516);
            this.labelControl.Text = StringTable.LookupName(36820);
            // 
            // lblFuncionario
            // 
            this.lblFuncionario.AutoSize = ArrayIndexHelper.GetArrayIndex(17520) != 0;
            this.lblFuncionario.Font = new System.Drawing.Font(StringTable.LookupName(7674), ArrayIndexHelper.GetArrayFloat(17524), (System.Drawing.FontStyle) ArrayIndexHelper.GetArrayIndex(17528), (System.Drawing.GraphicsUnit) ArrayIndexHelper.GetArrayIndex(17532), (byte) ArrayIndexHelper.GetArrayIndex(17536));
            this.lblFuncionario.ForeColor = SelfHolder056.GetValue();
            this.lblFuncionario.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(17540), ArrayIndexHelper.GetArrayIndex(17544));
            this.lblFuncionario.Name = StringTable.LookupName(8273);
            this.lblFuncionario.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(17548), ArrayIndexHelper.GetArrayIndex(17552));
            this.lblFuncionario.TabIndex = ArrayIndexHelper.GetArrayIndex(17556);
            this.lblFuncionario.Text = StringTable.LookupName(37372);
            this.lblFuncionario.Visible = ArrayIndexHelper.GetArrayIndex(17560) != 0;
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = ArrayIndexHelper.GetArrayIndex(17564) != 0;
            this.lblCaption.Font = new System.Drawing.Font(StringTable.LookupName(7674), ArrayIndexHelper.GetArrayFloat(17568), (System.Drawing.FontStyle) ArrayIndexHelper.GetArrayIndex(17572), (System.Drawing.GraphicsUnit) ArrayIndexHelper.GetArrayIndex(17576), (byte) ArrayIndexHelper.GetArrayIndex(17580));
            this.lblCaption.ForeColor = SelfHolder056.GetValue();
            this.lblCaption.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(17584), ArrayIndexHelper.GetArrayIndex(17588));
            this.lblCaption.Name = StringTable.LookupName(37399);
            this.lblCaption.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(17592), ArrayIndexHelper.GetArrayIndex(17596));
            this.lblCaption.TabIndex = ArrayIndexHelper.GetArrayIndex(17600);
            this.lblCaption.Text = StringTable.LookupName(37422);
            this.lblCaption.Visible = ArrayIndexHelper.GetArrayIndex(17604) != 0;
            // 
            // lblData
            // 
            this.lblData.Font = new System.Drawing.Font(StringTable.LookupName(7674), ArrayIndexHelper.GetArrayFloat(17608), (System.Drawing.FontStyle) ArrayIndexHelper.GetArrayIndex(17612), (System.Drawing.GraphicsUnit) ArrayIndexHelper.GetArrayIndex(17616), (byte) ArrayIndexHelper.GetArrayIndex(17620));
            this.lblData.ForeColor = SelfHolder056.GetValue();
            this.lblData.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(17624), ArrayIndexHelper.GetArrayIndex(17628));
            this.lblData.Name = StringTable.LookupName(37447);
            this.lblData.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(17632), ArrayIndexHelper.GetArrayIndex(17636));
            this.lblData.TabIndex = ArrayIndexHelper.GetArrayIndex(17640);
            this.lblData.Text = StringTable.LookupName(9989);
            this.lblData.TextAlign = (System.Drawing.ContentAlignment) ArrayIndexHelper.GetArrayIndex(17644);
            // 
            // timerRelogio
            // 
            this.timerRelogio.Enabled = ArrayIndexHelper.GetArrayIndex(17648) != 0;
            this.timerRelogio.Interval = ArrayIndexHelper.GetArrayIndex(17652);
            this.timerRelogio.Tick += new System.EventHandler(this.OnTimerTick);
            // 
            // lblHora
            // 
            this.lblHora.Font = new System.Drawing.Font(StringTable.LookupName(7674), ArrayIndexHelper.GetArrayFloat(17656), (System.Drawing.FontStyle) ArrayIndexHelper.GetArrayIndex(17660), (System.Drawing.GraphicsUnit) ArrayIndexHelper.GetArrayIndex(17664), (byte) ArrayIndexHelper.GetArrayIndex(17668));
            this.lblHora.ForeColor = SelfHolder056.GetValue();
            this.lblHora.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(17672), ArrayIndexHelper.GetArrayIndex(17676));
            this.lblHora.Name = StringTable.LookupName(37462);
            this.lblHora.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(17680), ArrayIndexHelper.GetArrayIndex(17684));
            this.lblHora.TabIndex = ArrayIndexHelper.GetArrayIndex(17688);
            this.lblHora.Text = StringTable.LookupName(9989);
            this.lblHora.TextAlign = (System.Drawing.ContentAlignment) ArrayIndexHelper.GetArrayIndex(17692);
            // 
            // lblEntrada
            // 
            this.lblEntrada.Font = new System.Drawing.Font(StringTable.LookupName(37477), ArrayIndexHelper.GetArrayFloat(17696), (System.Drawing.FontStyle) ArrayIndexHelper.GetArrayIndex(17700), (System.Drawing.GraphicsUnit) ArrayIndexHelper.GetArrayIndex(17704), (byte) ArrayIndexHelper.GetArrayIndex(17708));
            this.lblEntrada.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(17712), ArrayIndexHelper.GetArrayIndex(17716));
            this.lblEntrada.Name = StringTable.LookupName(4368);
            this.lblEntrada.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(17720), ArrayIndexHelper.GetArrayIndex(17724));
            this.lblEntrada.TabIndex = ArrayIndexHelper.GetArrayIndex(17728);
            this.lblEntrada.Text = StringTable.LookupName(9989);
            this.lblEntrada.TextAlign = (System.Drawing.ContentAlignment) ArrayIndexHelper.GetArrayIndex(17732);
            // 
            // lblPeso
            // 
            this.lblPeso.Font = new System.Drawing.Font(StringTable.LookupName(37477), ArrayIndexHelper.GetArrayFloat(17736), (System.Drawing.FontStyle) ArrayIndexHelper.GetArrayIndex(17740), (System.Drawing.GraphicsUnit) ArrayIndexHelper.GetArrayIndex(17744), (byte) ArrayIndexHelper.GetArrayIndex(17748));
            this.lblPeso.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(17752), ArrayIndexHelper.GetArrayIndex(17756));
            this.lblPeso.Name = StringTable.LookupName(37518);
            this.lblPeso.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(17760), ArrayIndexHelper.GetArrayIndex(17764));
            this.lblPeso.TabIndex = ArrayIndexHelper.GetArrayIndex(17768);
            this.lblPeso.Text = StringTable.LookupName(9002);
            this.lblPeso.TextAlign = (System.Drawing.ContentAlignment) ArrayIndexHelper.GetArrayIndex(17772);
            // 
            // customerLabel
            // 
            this.customerLabel.Font = new System.Drawing.Font(StringTable.LookupName(37477), ArrayIndexHelper.GetArrayFloat(17776), (System.Drawing.FontStyle) ArrayIndexHelper.GetArrayIndex(17780), (System.Drawing.GraphicsUnit) ArrayIndexHelper.GetArrayIndex(17784), (byte) ArrayIndexHelper.GetArrayIndex(17788));
            this.customerLabel.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(17792), ArrayIndexHelper.GetArrayIndex(17796));
            this.customerLabel.Name = StringTable.LookupName(37545);
            this.customerLabel.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(17800), ArrayIndexHelper.GetArrayIndex(17804));
            this.customerLabel.TabIndex = ArrayIndexHelper.GetArrayIndex(17808);
            this.customerLabel.Text = StringTable.LookupName(1547);
            this.customerLabel.TextAlign = (System.Drawing.ContentAlignment) ArrayIndexHelper.GetArrayIndex(17812);
            // 
            // lblDesconto
            // 
            this.lblDesconto.Font = new System.Drawing.Font(StringTable.LookupName(37477), ArrayIndexHelper.GetArrayFloat(17816), (System.Drawing.FontStyle) ArrayIndexHelper.GetArrayIndex(17820), (System.Drawing.GraphicsUnit) ArrayIndexHelper.GetArrayIndex(17824), (byte) ArrayIndexHelper.GetArrayIndex(17828));
            this.lblDesconto.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(17832), ArrayIndexHelper.GetArrayIndex(17836));
            this.lblDesconto.Name = StringTable.LookupName(37566);
            this.lblDesconto.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(17840), ArrayIndexHelper.GetArrayIndex(17844));
            this.lblDesconto.TabIndex = ArrayIndexHelper.GetArrayIndex(17848);
            this.lblDesconto.Text = StringTable.LookupName(9002);
            this.lblDesconto.TextAlign = (System.Drawing.ContentAlignment) ArrayIndexHelper.GetArrayIndex(17852);
            // 
            // lblTroco
            // 
            this.lblTroco.Font = new System.Drawing.Font(StringTable.LookupName(37477), ArrayIndexHelper.GetArrayFloat(17856), (System.Drawing.FontStyle) ArrayIndexHelper.GetArrayIndex(17860), (System.Drawing.GraphicsUnit) ArrayIndexHelper.GetArrayIndex(17864), (byte) ArrayIndexHelper.GetArrayIndex(17868));
            this.lblTroco.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(17872), ArrayIndexHelper.GetArrayIndex(17876));
            this.lblTroco.Name = StringTable.LookupName(37599);
            this.lblTroco.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(17880), ArrayIndexHelper.GetArrayIndex(17884));
            this.lblTroco.TabIndex = ArrayIndexHelper.GetArrayIndex(17888);
            this.lblTroco.Text = StringTable.LookupName(37626);
            this.lblTroco.TextAlign = (System.Drawing.ContentAlignment) ArrayIndexHelper.GetArrayIndex(17892);
            // 
            // lblCliente
            // 
            this.lblCliente.Font = new System.Drawing.Font(StringTable.LookupName(37477), ArrayIndexHelper.GetArrayFloat(17896), (System.Drawing.FontStyle) ArrayIndexHelper.GetArrayIndex(17900), (System.Drawing.GraphicsUnit) ArrayIndexHelper.GetArrayIndex(17904), (byte) ArrayIndexHelper.GetArrayIndex(17908));
            this.lblCliente.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(17912), ArrayIndexHelper.GetArrayIndex(17916));
            this.lblCliente.Name = StringTable.LookupName(4408);
            this.lblCliente.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(17920), ArrayIndexHelper.GetArrayIndex(17924));
            this.lblCliente.TabIndex = ArrayIndexHelper.GetArrayIndex(17928);
            this.lblCliente.Text = StringTable.LookupName(34390);
            this.lblCliente.TextAlign = (System.Drawing.ContentAlignment) ArrayIndexHelper.GetArrayIndex(17932);
            // 
            // lblCursor
            // 
            this.lblCursor.Font = new System.Drawing.Font(StringTable.LookupName(7674), ArrayIndexHelper.GetArrayFloat(17936), (System.Drawing.FontStyle) ArrayIndexHelper.GetArrayIndex(17940), (System.Drawing.GraphicsUnit) ArrayIndexHelper.GetArrayIndex(17944), (byte) ArrayIndexHelper.GetArrayIndex(17948));
            this.lblCursor.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(17952), ArrayIndexHelper.GetArrayIndex(17956));
            this.lblCursor.Name = StringTable.LookupName(37635);
            this.lblCursor.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(17960), ArrayIndexHelper.GetArrayIndex(17964));
            this.lblCursor.TabIndex = ArrayIndexHelper.GetArrayIndex(17968);
            this.lblCursor.Text = StringTable.LookupName(10121);
            // 
            // timerCursor
            // 
            this.timerCursor.Interval = ArrayIndexHelper.GetArrayIndex(17972);
            this.timerCursor.Tick += new System.EventHandler(this.timerCursor_Tick);
            // 
            // totalLabel
            // 
            this.totalLabel.BackColor = InstanceHolder0534.GetValue();
            this.totalLabel.Font = new System.Drawing.Font(StringTable.LookupName(37477), ArrayIndexHelper.GetArrayFloat(17976), (System.Drawing.FontStyle) ArrayIndexHelper.GetArrayIndex(17980), (System.Drawing.GraphicsUnit) ArrayIndexHelper.GetArrayIndex(17984), (byte) ArrayIndexHelper.GetArrayIndex(17988));
            this.totalLabel.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(17992), ArrayIndexHelper.GetArrayIndex(17996));
            this.totalLabel.Name = StringTable.LookupName(10145);
            this.totalLabel.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(18000), ArrayIndexHelper.GetArrayIndex(18004));
            this.totalLabel.TabIndex = ArrayIndexHelper.GetArrayIndex(18008);
            this.totalLabel.Text = StringTable.LookupName(9002);
            this.totalLabel.TextAlign = (System.Drawing.ContentAlignment) ArrayIndexHelper.GetArrayIndex(18012);
            // 
            // picSeparador
            // 
            this.picSeparador.Image = Holder023.GetValue();
            this.picSeparador.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(18016), ArrayIndexHelper.GetArrayIndex(18020));
            this.picSeparador.Name = StringTable.LookupName(37680);
            this.picSeparador.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(18024), ArrayIndexHelper.GetArrayIndex(18028));
            this.picSeparador.TabIndex = ArrayIndexHelper.GetArrayIndex(18032);
            this.picSeparador.TabStop = ArrayIndexHelper.GetArrayIndex(18036) != 0;
            this.picSeparador.Visible = ArrayIndexHelper.GetArrayIndex(18040) != 0;
            // 
            // iconPictureBox
            // 
            this.iconPictureBox.BackColor = CedarBeacon.GetValue();
            this.iconPictureBox.BackgroundImageLayout = (System.Windows.Forms.ImageLayout) ArrayIndexHelper.GetArrayIndex(18044);
            this.iconPictureBox.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(18048), ArrayIndexHelper.GetArrayIndex(18052));
            this.iconPictureBox.Name = StringTable.LookupName(37695);
            this.iconPictureBox.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(18056), ArrayIndexHelper.GetArrayIndex(18060));
            this.iconPictureBox.TabIndex = ArrayIndexHelper.GetArrayIndex(18064);
            this.iconPictureBox.TabStop = ArrayIndexHelper.GetArrayIndex(18068) != 0;
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(18072), ArrayIndexHelper.GetArrayIndex(18076));
            this.logoPictureBox.Name = StringTable.LookupName(37716);
            this.logoPictureBox.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(18080), ArrayIndexHelper.GetArrayIndex(18084));
            this.logoPictureBox.TabIndex = ArrayIndexHelper.GetArrayIndex(18088);
            this.logoPictureBox.TabStop = ArrayIndexHelper.GetArrayIndex(18092) != 0;
            // 
            // picFundo
            // 
            this.picFundo.Dock = (System.Windows.Forms.DockStyle) ArrayIndexHelper.GetArrayIndex(18096);
            this.picFundo.Image = StateHolder57.GetValue();
            this.picFundo.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(18100), ArrayIndexHelper.GetArrayIndex(18104));
            this.picFundo.Name = StringTable.LookupName(4332);
            this.picFundo.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(18108), ArrayIndexHelper.GetArrayIndex(18112));
            this.picFundo.TabIndex = ArrayIndexHelper.GetArrayIndex(18116);
            this.picFundo.TabStop = ArrayIndexHelper.GetArrayIndex(18120) != 0;
            // 
            // receiptRollControl
            // 
            this.receiptRollControl.BackColor = CedarBeacon.GetValue();
            this.receiptRollControl.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(18124), ArrayIndexHelper.GetArrayIndex(18128));
            this.receiptRollControl.Name = StringTable.LookupName(10124);
            this.receiptRollControl.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(18132), ArrayIndexHelper.GetArrayIndex(18136));
            this.receiptRollControl.TabIndex = ArrayIndexHelper.GetArrayIndex(18140);
            // 
            // itemsGrid
            // 
            this.itemsGrid.Location = new System.Drawing.Point(ArrayIndexHelper.GetArrayIndex(18144), ArrayIndexHelper.GetArrayIndex(18148));
            this.itemsGrid.MainView = this.itemsView;
            this.itemsGrid.Name = StringTable.LookupName(37735);
            this.itemsGrid.Size = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(18152), ArrayIndexHelper.GetArrayIndex(18156));
            this.itemsGrid.TabIndex = ArrayIndexHelper.GetArrayIndex(18160);
            this.itemsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.itemsView});
            this.itemsGrid.Visible = ArrayIndexHelper.GetArrayIndex(18172) != 0;
            // 
            // itemsView
            // 
            this.itemsView.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(ArrayIndexHelper.GetArrayIndex(18176), ArrayIndexHelper.GetArrayIndex(18180), ArrayIndexHelper.GetArrayIndex(18184));
            this.itemsView.Appearance.Empty.Options.UseBackColor = ArrayIndexHelper.GetArrayIndex(18188) != 0;
            this.itemsView.Appearance.Row.Font = new System.Drawing.Font(StringTable.LookupName(7674), ArrayIndexHelper.GetArrayFloat(18192), (System.Drawing.FontStyle) ArrayIndexHelper.GetArrayIndex(18196), (System.Drawing.GraphicsUnit) ArrayIndexHelper.GetArrayIndex(18200), (byte) ArrayIndexHelper.GetArrayIndex(18204));
            this.itemsView.Appearance.Row.Options.UseFont = ArrayIndexHelper.GetArrayIndex(18208) != 0;
            this.itemsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCodigo,
            this.colDescricao});
            this.itemsView.GridControl = this.itemsGrid;
            this.itemsView.Name = StringTable.LookupName(37760);
            this.itemsView.OptionsBehavior.Editable = ArrayIndexHelper.GetArrayIndex(18224) != 0;
            this.itemsView.OptionsBehavior.ReadOnly = ArrayIndexHelper.GetArrayIndex(18228) != 0;
            this.itemsView.OptionsSelection.EnableAppearanceFocusedCell = ArrayIndexHelper.GetArrayIndex(18232) != 0;
            this.itemsView.OptionsView.ShowGroupPanel = ArrayIndexHelper.GetArrayIndex(18236) != 0;
            // 
            // colCodigo
            // 
            this.colCodigo.Caption = StringTable.LookupName(29853);
            this.colCodigo.FieldName = StringTable.LookupName(6786);
            this.colCodigo.Name = StringTable.LookupName(37781);
            this.colCodigo.Visible = ArrayIndexHelper.GetArrayIndex(18240) != 0;
            this.colCodigo.VisibleIndex = ArrayIndexHelper.GetArrayIndex(18244);
            this.colCodigo.Width = ArrayIndexHelper.GetArrayIndex(18248);
            // 
            // colDescricao
            // 
            this.colDescricao.Caption = StringTable.LookupName(37822);
            this.colDescricao.DisplayFormat.FormatString = StringTable.LookupName(2168);
            this.colDescricao.DisplayFormat.FormatType = (DevExpress.Utils.FormatType) ArrayIndexHelper.GetArrayIndex(18252);
            this.colDescricao.FieldName = StringTable.LookupName(29916);
            this.colDescricao.Name = StringTable.LookupName(37851);
            this.colDescricao.Visible = ArrayIndexHelper.GetArrayIndex(18256) != 0;
            this.colDescricao.VisibleIndex = ArrayIndexHelper.GetArrayIndex(18260);
            this.colDescricao.Width = ArrayIndexHelper.GetArrayIndex(18264);
            // 
            // frmCaixa
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(ArrayIndexHelper.GetArrayFloat(18268), ArrayIndexHelper.GetArrayFloat(18272));
            this.AutoScaleMode = (System.Windows.Forms.AutoScaleMode) ArrayIndexHelper.GetArrayIndex(18276);
            this.ClientSize = new System.Drawing.Size(ArrayIndexHelper.GetArrayIndex(18280), ArrayIndexHelper.GetArrayIndex(18284));
            this.Controls.Add(this.itemsGrid);
            this.Controls.Add(this.totalLabel);
            this.Controls.Add(this.lblCursor);
            this.Controls.Add(this.lblCliente);
            this.Controls.Add(this.receiptRollControl);
            this.Controls.Add(this.lblTroco);
            this.Controls.Add(this.lblDesconto);
            this.Controls.Add(this.customerLabel);
            this.Controls.Add(this.lblPeso);
            this.Controls.Add(this.lblEntrada);
            this.Controls.Add(this.picSeparador);
            this.Controls.Add(this.iconPictureBox);
            this.Controls.Add(this.lblHora);
            this.Controls.Add(this.lblData);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.lblFuncionario);
            this.Controls.Add(this.labelControl);
            this.Controls.Add(this.logoPictureBox);
            this.Controls.Add(this.picFundo);
            this.FormBorderStyle = (System.Windows.Forms.FormBorderStyle) ArrayIndexHelper.GetArrayIndex(18288);
            this.Icon = ((System.Drawing.Icon) (resources.GetObject(StringTable.LookupName(3990))));
            this.KeyPreview = ArrayIndexHelper.GetArrayIndex(18292) != 0;
            this.Name = StringTable.LookupName(37878);
            this.StartPosition = (System.Windows.Forms.FormStartPosition) ArrayIndexHelper.GetArrayIndex(18296);
            this.Text = StringTable.LookupName(37895);
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmCaixa_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmCaixa_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmCaixa_KeyUp);
            ((System.ComponentModel.ISupportInitialize) (this.picSeparador)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.iconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.logoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.picFundo)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.itemsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.itemsView)).EndInit();
            this.ResumeLayout(ArrayIndexHelper.GetArrayIndex(18300) != 0);
            this.PerformLayout();
        }

        #endregion
    }
}
