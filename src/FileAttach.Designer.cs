namespace SoldaNia
{
    partial class FileAttach
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_upload = new System.Windows.Forms.Button();
            this.btn_all_del = new System.Windows.Forms.Button();
            this.btn_select_del = new System.Windows.Forms.Button();
            this.file_list_box = new System.Windows.Forms.ListBox();
            this.btn_file_search = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.lblCurrSize = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(85, 228);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0, 15);
            this.label4.TabIndex = 26;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label3.Location = new System.Drawing.Point(12, 228);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 15);
            this.label3.TabIndex = 25;
            this.label3.Text = "업로드 상황";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label2.Location = new System.Drawing.Point(10, 274);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 15);
            this.label2.TabIndex = 24;
            this.label2.Text = "전체 진행률";
            // 
            // progressBar2
            // 
            this.progressBar2.Location = new System.Drawing.Point(87, 278);
            this.progressBar2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(738, 15);
            this.progressBar2.TabIndex = 23;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label1.Location = new System.Drawing.Point(10, 251);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 15);
            this.label1.TabIndex = 22;
            this.label1.Text = "파일 업로드";
            // 
            // btn_upload
            // 
            this.btn_upload.BackColor = System.Drawing.SystemColors.HotTrack;
            this.btn_upload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_upload.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btn_upload.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btn_upload.Location = new System.Drawing.Point(711, 10);
            this.btn_upload.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_upload.Name = "btn_upload";
            this.btn_upload.Size = new System.Drawing.Size(114, 35);
            this.btn_upload.TabIndex = 21;
            this.btn_upload.Text = "업로드";
            this.btn_upload.UseVisualStyleBackColor = false;
            this.btn_upload.Click += new System.EventHandler(this.btn_upload_Click);
            // 
            // btn_all_del
            // 
            this.btn_all_del.BackColor = System.Drawing.SystemColors.HotTrack;
            this.btn_all_del.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_all_del.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btn_all_del.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btn_all_del.Location = new System.Drawing.Point(127, 10);
            this.btn_all_del.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_all_del.Name = "btn_all_del";
            this.btn_all_del.Size = new System.Drawing.Size(111, 35);
            this.btn_all_del.TabIndex = 20;
            this.btn_all_del.Text = "전체삭제";
            this.btn_all_del.UseVisualStyleBackColor = false;
            this.btn_all_del.Click += new System.EventHandler(this.btn_all_del_Click);
            // 
            // btn_select_del
            // 
            this.btn_select_del.BackColor = System.Drawing.SystemColors.HotTrack;
            this.btn_select_del.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_select_del.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btn_select_del.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btn_select_del.Location = new System.Drawing.Point(12, 10);
            this.btn_select_del.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_select_del.Name = "btn_select_del";
            this.btn_select_del.Size = new System.Drawing.Size(109, 35);
            this.btn_select_del.TabIndex = 19;
            this.btn_select_del.Text = "선택삭제";
            this.btn_select_del.UseVisualStyleBackColor = false;
            this.btn_select_del.Click += new System.EventHandler(this.btn_select_del_Click);
            // 
            // file_list_box
            // 
            this.file_list_box.AllowDrop = true;
            this.file_list_box.BackColor = System.Drawing.SystemColors.HighlightText;
            this.file_list_box.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.file_list_box.FormattingEnabled = true;
            this.file_list_box.ItemHeight = 15;
            this.file_list_box.Location = new System.Drawing.Point(12, 52);
            this.file_list_box.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.file_list_box.Name = "file_list_box";
            this.file_list_box.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.file_list_box.Size = new System.Drawing.Size(813, 154);
            this.file_list_box.TabIndex = 18;
            this.file_list_box.DragDrop += new System.Windows.Forms.DragEventHandler(this.file_list_box_DragDrop);
            this.file_list_box.DragEnter += new System.Windows.Forms.DragEventHandler(this.file_list_box_DragEnter);
            // 
            // btn_file_search
            // 
            this.btn_file_search.BackColor = System.Drawing.SystemColors.HotTrack;
            this.btn_file_search.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_file_search.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btn_file_search.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btn_file_search.Location = new System.Drawing.Point(244, 10);
            this.btn_file_search.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_file_search.Name = "btn_file_search";
            this.btn_file_search.Size = new System.Drawing.Size(116, 35);
            this.btn_file_search.TabIndex = 17;
            this.btn_file_search.Text = "파일찾기";
            this.btn_file_search.UseVisualStyleBackColor = false;
            this.btn_file_search.Click += new System.EventHandler(this.btn_file_search_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.progressBar1.Location = new System.Drawing.Point(87, 255);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(738, 15);
            this.progressBar1.TabIndex = 16;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Multiselect = true;
            // 
            // lblCurrSize
            // 
            this.lblCurrSize.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblCurrSize.Location = new System.Drawing.Point(86, 228);
            this.lblCurrSize.Name = "lblCurrSize";
            this.lblCurrSize.Size = new System.Drawing.Size(741, 22);
            this.lblCurrSize.TabIndex = 27;
            this.lblCurrSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FileAttach
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(839, 309);
            this.Controls.Add(this.lblCurrSize);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progressBar2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_upload);
            this.Controls.Add(this.btn_all_del);
            this.Controls.Add(this.btn_select_del);
            this.Controls.Add(this.file_list_box);
            this.Controls.Add(this.btn_file_search);
            this.Controls.Add(this.progressBar1);
            this.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FileAttach";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "대용량파일첨부";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_upload;
        private System.Windows.Forms.Button btn_all_del;
        private System.Windows.Forms.Button btn_select_del;
        private System.Windows.Forms.ListBox file_list_box;
        private System.Windows.Forms.Button btn_file_search;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label lblCurrSize;
    }
}
