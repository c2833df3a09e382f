// Stand-in for the framework's forms (kairo.unity.form over Unity): FormBase is one screen;
// FormManagerBase keeps the stack of forms and runs a frame (keys, the top form's update, drawing
// every form, sound).
using System.Collections.Generic;
using kairo.unity.ui;

namespace kairo.unity.form {
	public class FormBase {
		private int id_;

		public FormBase(int id) {
			id_ = id;
		}

		public int GetId() {
			return id_;
		}

		public virtual bool Init() {
			return true;
		}

		public virtual bool Update() {
			return true;
		}

		public virtual bool Resume() {
			return true;
		}

		public virtual bool Finish() {
			return true;
		}

		public virtual void Draw(Graphics g) {
		}
	}

	public class FormManagerBase {
		private List<FormBase> forms_ = new List<FormBase>();
		private FormBase current_;

		// One frame; false once no form is left.
		public bool Process() {
			if (forms_.Count == 0) {
				return false;
			}
			Canvas canvas = Canvas.GetInstance();
			canvas.DecideKeyState();
			PreUpdate();
			current_ = GetTopForm();
			try {
				current_.Update();
			} finally {
				current_ = null;
			}
			Updated();
			if (forms_.Count == 0) {
				return false;
			}
			PreDraw();
			Graphics g = canvas.BeginPaint();
			DrawForms(g);
			Drawn();
			canvas.EndPaint();
			SoundPlayer.GetInstance().Process();
			return true;
		}

		public virtual void Resume() {
			if (forms_.Count > 0) {
				GetTopForm().Resume();
			}
		}

		// The host never pauses the program.
		public bool IsPause() {
			return false;
		}

		protected virtual void PreUpdate() {
		}

		protected virtual void Updated() {
		}

		protected virtual void PreDraw() {
		}

		protected virtual void Drawn() {
		}

		public FormBase GetTopForm() {
			return forms_.Count == 0 ? null : forms_[forms_.Count - 1];
		}

		public FormBase GetForm(int index) {
			return forms_[index];
		}

		public int GetFormsNum() {
			return forms_.Count;
		}

		// The form whose Update or Init is running, else the top form.
		public FormBase GetCurrentForm() {
			return current_ ?? GetTopForm();
		}

		public bool Push(FormBase form) {
			forms_.Add(form);
			Init(form);
			return true;
		}

		// While a form initialises it is the current form, so what it pushes goes above it.
		private void Init(FormBase form) {
			FormBase current = current_;
			current_ = form;
			try {
				form.Init();
			} finally {
				current_ = current;
			}
		}

		// Puts form right above current, so forms pushed one after another show in push order.
		public bool Push(FormBase current, FormBase form) {
			int i = forms_.IndexOf(current);
			if (i < 0) {
				return Push(form);
			}
			forms_.Insert(i + 1, form);
			Init(form);
			return true;
		}

		public bool Pop() {
			return Pop(GetTopForm());
		}

		public bool Pop(FormBase form) {
			bool top = form == GetTopForm();
			form.Finish();
			forms_.Remove(form);
			if (top && forms_.Count > 0) {
				GetTopForm().Resume();
			}
			return true;
		}

		// Makes form the current one: a form already in the stack is uncovered and resumed;
		// otherwise the stack is replaced by it.
		public bool ChangeCurrentForm(FormBase form) {
			if (!forms_.Contains(form)) {
				RemoveAllForms();
				return Push(form);
			}
			while (GetTopForm() != form) {
				Pop();
			}
			return true;
		}

		public bool RemoveAllForms() {
			while (forms_.Count > 0) {
				FormBase f = forms_[forms_.Count - 1];
				f.Finish();
				forms_.Remove(f);
			}
			return true;
		}

		// Paints the whole stack now, outside the frame's own paint.
		public void DrawAllForms() {
			Canvas canvas = Canvas.GetInstance();
			DrawForms(canvas.BeginPaint());
			canvas.EndPaint();
		}

		private void DrawForms(Graphics g) {
			foreach (FormBase f in forms_.ToArray()) {
				f.Draw(g);
			}
		}
	}
}
