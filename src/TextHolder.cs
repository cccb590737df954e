public sealed class TextHolder {

    private string text;

    public TextHolder() {
    }

    public string Text() {
        return this.text;
    }

    public void Text(string value) {
        this.text = value;
    }

}
