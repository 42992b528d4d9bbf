namespace VelroVo.Classes
{
    /// <summary>
    /// Holds one value found by a query (the PDF import wraps each file path in one).
    /// </summary>
    public class h<T>
    {
        public h(T file)
        {
            File = file;
        }

        public T File { get; private set; }
    }
}
