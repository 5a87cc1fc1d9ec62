/*
 * Routes view work to a B2NViewBuilder, created with the given lastVersion, according to the
 * schema name.
 */
namespace lanviNix
{
    public class ViewSchemaEditor
    {
        private readonly string _schema;
        private readonly B2NViewBuilder _builder;

        public ViewSchemaEditor(string schema, int lastVersion)
        {
            _schema = schema;
            _builder = new B2NViewBuilder(lastVersion);
        }

        public void Create(string viewName)
        {
            // Only "B2N" is handled, so for any other schema Create does nothing.
            switch (_schema)
            {
                case "B2N":
                    _builder.Create(viewName);
                    break;
            }
        }

        public void Drop(string viewName)
        {
            // Drop does not check the schema; it always goes to the builder.
            _builder.DropView(viewName);
        }

        /// <returns>뷰 생성 시 현재 버전으로 생성할 경우 true 이전 버전으로 생성하는 경우 false</returns>
        internal bool CreateAndUpdate(string viewName, ViewVersion currVersion, ViewVersion prevVersion)
        {
            switch (_schema)
            {
                case "B2N":
                    return _builder.CreateAndUpdate(viewName, currVersion, prevVersion);
            }

            // Reached for any schema other than "B2N", so the caller saves no version row.
            return false;
        }
    }
}
