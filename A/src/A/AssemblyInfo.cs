using System.Runtime.CompilerServices;

// The project reader and writer are internal; the tests drive them directly.
[assembly: InternalsVisibleTo("Tests")]
