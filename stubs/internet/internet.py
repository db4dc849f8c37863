#!/usr/bin/env python3
"""Stand-in for the internet this program talks to (web search engines, keyword and PageRank tools,
Alexa site info, the ClickBank marketplace, the sentence feed, Live Search SOAP, the Gapi search and
translation services, and the web sites themselves). An HTTP proxy on 127.0.0.1:18080 answers every
http:// address from a small corpus of fictional sites in data/; each answer is computed from that
corpus and the request. Python 3, standard library only. Start: python3 stubs/internet/internet.py"""
import html
import json
import math
import os
import re
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urljoin, urlsplit

DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'data')


def load(name):
    with open(os.path.join(DATA, name), encoding='utf-8') as f:
        return json.load(f)


SITES = load('sites.json')
PRODUCTS = load('products.json')
DICTIONARY = load('dictionary.json')


def bare(host):
    host = host.lower().split(':')[0]
    return host[4:] if host.startswith('www.') else host


def split_url(url):
    u = urlsplit(url if '://' in url else 'http://' + url)
    return bare(u.hostname or ''), u.path or '/'


def norm(s):
    return ' '.join(s.lower().split())


def pattern(term):
    """A term matches as a whole word where it starts or ends with a word character."""
    b1 = r'\b' if re.match(r'\w', term) else ''
    b2 = r'\b' if re.search(r'\w$', term) else ''
    return re.compile(b1 + re.escape(term) + b2)


# ---- the corpus: one record per HTML page ----
PAGES = {}
for host, site in SITES.items():
    for path, p in site['pages'].items():
        if 'raw' in p:
            continue
        url = 'http://www.' + host + path
        hrefs = [urljoin(url, h).split('#')[0] for h, a in p['links']]
        text = ' '.join([p['title'], p['description'], p['h1']] + p['h2'] + p['h3'] + p['text'] + [a for h, a in p['links']])
        PAGES[(host, path)] = {
            'host': host, 'url': url, 'title': p['title'], 'kind': site['kind'],
            'description': p['description'], 'keywords': p['keywords'],
            'hay': norm(text + ' ' + ' '.join(hrefs)),
            'sentences': [s.strip() for t in p['text'] for s in re.findall(r'[^.!?]+[.!?]', t)],
            'targets': set(split_url(h) for h in hrefs)}

# PageRank over the page links (damping 0.85), shown on a log scale from 0 to 10.
KEYS = sorted(PAGES)
OUT = {k: [t for t in PAGES[k]['targets'] if t in PAGES and t != k] for k in KEYS}
RAW = {k: 1.0 / len(KEYS) for k in KEYS}
for _ in range(60):
    dangling = sum(RAW[k] for k in KEYS if not OUT[k])
    new = {k: 0.15 / len(KEYS) + 0.85 * dangling / len(KEYS) for k in KEYS}
    for k in KEYS:
        for t in OUT[k]:
            new[t] += 0.85 * RAW[k] / len(OUT[k])
    RAW = new
LO, HI = math.log(min(RAW.values())), math.log(max(RAW.values()))
PAGERANK = {k: round(10 * (math.log(RAW[k]) - LO) / (HI - LO)) for k in KEYS}

# Alexa-style rank: place of each site by the number of other sites' pages linking to it.
INBOUND = {h: sum(1 for p in PAGES.values() if p['host'] != h and any(t[0] == h for t in p['targets']))
           for h in SITES}
RANK = {h: i + 1 for i, h in enumerate(sorted(SITES, key=lambda h: (-INBOUND[h], h)))}


def parse_query(q):
    """'link:DOMAIN', '"exact phrase"' or words that must all appear."""
    q = q.strip()
    if q.lower().startswith('link:'):
        return 'link', bare(q[5:].replace('http://', '').split('/')[0])
    if len(q) > 1 and q[0] == '"' and q[-1] == '"':
        return 'phrase', [norm(q[1:-1])]
    return 'words', norm(q).split()


def holds(text, terms):
    return all(pattern(t).search(norm(text)) for t in terms)


def search(q, kind=None):
    """Pages answering the query, best PageRank first, each with a snippet."""
    mode, arg = parse_query(q)
    found = []
    for k in KEYS:
        p = PAGES[k]
        if kind and p['kind'] != kind:
            continue
        if mode == 'link':
            ok = p['host'] != arg and any(t[0] == arg for t in p['targets'])
        else:
            ok = bool(arg) and holds(p['hay'], arg)
        if ok:
            snippet = next((s for s in p['sentences'] if mode != 'link' and holds(s, arg)), p['description'])
            found.append((-RAW[k], p['url'], p, snippet))
    found.sort(key=lambda r: r[:2])
    return [(p, s) for _, _, p, s in found]


def sentences(keyword, precise):
    terms = [norm(keyword)] if precise else norm(keyword).split()
    return [(s, p['url']) for k in KEYS for p in [PAGES[k]] for s in p['sentences'] if terms and holds(s, terms)]


def num(q, name, default):
    try:
        return int(q.get(name, default))
    except ValueError:
        return default


def esc(s):
    return html.escape(s, False)


# ---- the search engines' result pages ----
def serp(engine, q, offset, count):
    res = search(q)
    page = res[offset:offset + count]
    shown = '%d - %d' % (offset + 1, offset + len(page)) if page else '0 - 0'
    out = ['<html><head><title>%s - search</title></head><body>' % esc(q)]
    if engine == 'yahoo':
        out.append('<div id=info><span id="infotext">%s of %s for %s</span></div>' % (shown, format(len(res), ','), esc(q)))
    elif engine == 'altavista':
        out.append('<B><A>AltaVista found %s results</A></B>' % format(len(res), ','))
    else:
        out.append('<div id=resultStats>Results %s of about %s</div>' % (shown, format(len(res), ',')))
    out.append('<ol>')
    for p, snippet in page:
        u, t, s, hp = p['url'], esc(p['title']), esc(snippet), p['url'][len('http://www.'):]
        if engine == 'google':
            out.append('<li class=g><h3 class=r><a href="%s">%s</a></h3><div class=s>%s</div></li>' % (u, t, s))
        elif engine == 'yahoo':
            out.append('<li><h3><a href="%s">%s</a></h3><div>%s</div><span class=url><b>%s</b></span></li>' % (u, t, s, hp))
        elif engine == 'siteexplorer':
            out.append('<li><a href="%s">%s</a> <span class="url">%s</span></li>' % (u, t, u))
        elif engine == 'msn':
            out.append('<li><h3><a href="%s">%s</a></h3><p>%s</p></li>' % (u, t, s))
        else:
            out.append('<li><a class=res href="%s">%s</a><br><span class=s>%s</span><span class=ngrn>www.%s</span></li>' % (u, t, s, hp))
    out.append('</ol></body></html>')
    return '\n'.join(out)


def suggestions(q):
    """Meta-keyword phrases of the corpus holding the seed, with figures derived from the corpus."""
    seed = norm(q.get('q', ''))
    phrases = sorted(set(norm(k) for p in PAGES.values() for k in p['keywords'].split(',')))
    rows = []
    for ph in phrases:
        if seed and pattern(seed).search(ph):
            occurrences = sum(len(pattern(ph).findall(p['hay'])) for p in PAGES.values())
            pages = sum(1 for p in PAGES.values() if pattern(ph).search(p['hay']))
            if occurrences:
                rows.append({'searches': occurrences * 1000, 'keyword': ph,
                             'competition': round(pages / len(PAGES), 2),
                             'price': round(0.2 + 0.35 * len(ph.split()) + 0.05 * pages, 2)})
    rows.sort(key=lambda r: (-r['searches'], r['keyword']))
    if not rows:
        return ''  # a seed the corpus does not hold: no list at all
    start = num(q, 'start', 0)
    return json.dumps(rows[start:start + num(q, 'num', 10)], separators=(',', ':'))


def marketplace(q):
    cat = num(q, 'category', -1)
    words = norm(q.get('keywords', '')).split()
    found = [pr for pr in PRODUCTS if (cat == -1 or pr['category'] == cat)
             and holds(pr['title'] + ' ' + pr['description'], words)]
    out = ['<html><body><table>']
    for pr in found[:num(q, 'maxResults', 10)]:
        hop = 'http://zzzzz.%s.hop.clickbank.net/' % pr['vendor']
        out.append('<tr><td><a href="%s">%s</a><br>%s</td><td><a href="%s">Promote</a></td></tr>'
                   % (hop, esc(pr['title']), esc(pr['description']), hop))
    out.append('</table></body></html>')
    return '\n'.join(out)


def site_of(rest):
    parts = [x for x in rest.split('/') if x and x != 'http:']
    return bare(parts[0]) if parts else ''


def siteinfo(host):
    site = SITES.get(host)
    out = ['<html><head><title>%s - Site Information</title></head><body>' % esc(host)]
    if site:
        f = site['facts']
        out.append('<div class="rank">Traffic Rank: <div class="data down">%s</div></div>' % format(RANK[host], ','))
        out.append('<div class="since">Online since: <div class="end"><span class="data">%s</span> <a href="/whois/%s">whois</a></div></div>'
                   % (f['since'], host))
        if 'email' in f:
            out.append('<div id="contactinfo"><p>%s </p><p>Email: %s </p><p>Phone: %s </p><p>%s, %s, %s </p></div>'
                       % (f['owner'], f['email'].replace('@', ' [at] '), f['phone'], f['address'], f['city'], f['country']))
            out.append('</body></html>')
            return '\n'.join(out)
    out.append('<div id="contactinfo">No contact information is available for this site.</div></body></html>')
    return '\n'.join(out)


def contact(host):
    f = SITES[host]['facts'] if host in SITES else {}
    fields = ['<input type="text" name="%s" value="%s">' % (k, esc(f[k]))
              for k in ('owner', 'email', 'phone', 'address', 'city', 'region', 'postalcode', 'country') if k in f]
    return '<html><body><form method="post">\n%s\n</form></body></html>' % '\n'.join(fields)


def feed(q, precise):
    limit, no = max(num(q, 'limit', 10), 1), max(num(q, 'no', 1), 1)
    rows = sentences(q.get('keyword', ''), precise)[(no - 1) * limit:no * limit]
    return ''.join('__==____=__%s__=____=__%s__=____==__\n' % r for r in rows)


def gapi_search(q):
    kind = {'News': 'news', 'Blogs': 'blogs'}.get(q.get('type'))
    res = search(q.get('q', ''), kind)
    start = num(q, 'start', 0)
    return '%d\n' % len(res) + ''.join('%s\t%s\n' % (p['url'], s) for p, s in res[start:start + 8])


def translate(q):
    """Word by word through English; unknown words are kept, line breaks become spaces."""
    src, dst = DICTIONARY.get(q.get('from'), {}), DICTIONARY.get(q.get('to'), {})
    back = {v.lower(): k for k, v in src.items()}

    def word(m):
        w = m.group(0)
        en = back.get(w.lower()) if src else w.lower()
        t = dst.get(en) if dst else en
        if not t or t == w.lower():
            return w
        return t[0].upper() + t[1:] if w[0].isupper() else t
    return re.sub(r'\w+', word, re.sub(r'\s*\n\s*', ' ', q.get('q', '')))


def live(body):
    root = ET.fromstring(body)
    val = {el.tag.split('}')[-1]: el.text or '' for el in root.iter()}
    count, offset = int(val.get('Count') or 10), int(val.get('Offset') or 0)
    res = search(val.get('Query', ''))
    x = lambda s: html.escape(s, False)
    items = ''.join('<WebResult><Title>%s</Title><Description>%s</Description><Url>%s</Url></WebResult>'
                    % (x(p['title']), x(s), x(p['url'])) for p, s in res[offset:offset + count])
    return ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/">'
            '<soap:Body><SearchResponse xmlns="http://schemas.microsoft.com/LiveSearch/2008/03/Search"><Web>'
            '<Total>%d</Total><Offset>%d</Offset><Results>%s</Results></Web></SearchResponse></soap:Body></soap:Envelope>'
            % (len(res), offset, items))


def render(p):
    body = ['<h1>%s</h1>' % esc(p['h1'])]
    for i, t in enumerate(p['text']):
        if i < len(p['h2']):
            body.append('<h2>%s</h2>' % esc(p['h2'][i]))
        body.append('<p>%s</p>' % esc(t))
    body += ['<h2>%s</h2>' % esc(h) for h in p['h2'][len(p['text']):]]
    body += ['<h3>%s</h3>' % esc(h) for h in p['h3']]
    body.append('<ul>%s</ul>' % ''.join('<li><a href="%s">%s</a></li>' % (h, esc(a)) for h, a in p['links']))
    return ('<html>\n<head>\n<title>%s</title>\n<meta name="keywords" content="%s">\n<meta name="description" content="%s">\n'
            '</head>\n<body>\n%s\n</body>\n</html>\n' % (esc(p['title']), p['keywords'], p['description'], '\n'.join(body)))


HTML, TEXT, XML = 'text/html; charset=utf-8', 'text/plain; charset=utf-8', 'text/xml; charset=utf-8'


def route(host, path, q, body):
    """Returns (content type, body) for an address, or None for 404."""
    if host == 'google.com' and path == '/search':
        return HTML, serp('google', q.get('q', ''), num(q, 'start', 0), num(q, 'num', 10))
    if host == 'google.com' and path == '/sktool/api/suggestions':
        return TEXT, suggestions(q)
    if host == 'toolbarqueries.google.com' and path == '/tbr':
        key = split_url(q.get('q', '')[len('info:'):])
        return TEXT, 'Rank_1:1:%d\n' % PAGERANK[key] if key in PAGERANK else ''
    if host == 'search.yahoo.com' and path == '/search':
        return HTML, serp('yahoo', q.get('p', ''), num(q, 'b', 1) - 1, num(q, 'n', 10))
    if host == 'siteexplorer.search.yahoo.com' and path == '/search':
        return HTML, serp('siteexplorer', 'link:' + q.get('p', ''), num(q, 'b', 1) - 1, 100)
    if host == 'altavista.com' and path == '/web/results':
        return HTML, serp('altavista', q.get('q', ''), num(q, 'stq', 0), num(q, 'nbq', 10))
    if host == 'search.msn.com' and path == '/results.aspx':
        return HTML, serp('msn', q.get('q', ''), num(q, 'first', 0), num(q, 'count', 10))
    if host == 'clickbank.com' and path == '/marketplace.htm':
        return HTML, marketplace(q)
    if host == 'alexa.com' and path.startswith('/siteinfo/'):
        return HTML, siteinfo(site_of(path[len('/siteinfo/'):]))
    if host == 'alexa.com' and path.startswith('/edit/contact/'):
        return HTML, contact(site_of(path[len('/edit/contact/'):]))
    if host == 'sentence-feed.example' and path in ('/scripts/precise.php', '/scripts/all_results.php'):
        return TEXT, feed(q, path == '/scripts/precise.php')
    if host == 'api.search.live.net' and path == '/soap.asmx' and body:
        return XML, live(body)
    if host == 'gapi.example' and path == '/search':
        return TEXT, gapi_search(q)
    if host == 'gapi.example' and path == '/translate':
        return TEXT, translate(q)
    page = SITES.get(host, {}).get('pages', {}).get(path)
    if page:
        return (page['type'], page['raw']) if 'raw' in page else (HTML, render(page))
    return None


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def log_message(self, *args):
        pass

    def do_GET(self):
        self.answer(None)

    def do_POST(self):
        self.answer(self.rfile.read(int(self.headers.get('Content-Length') or 0)))

    def answer(self, body):
        u = urlsplit(self.path)
        host = bare(u.hostname if u.scheme else self.headers.get('Host', ''))
        q = {k: v[0] for k, v in parse_qs(u.query, keep_blank_values=True).items()}
        try:
            r = route(host, u.path or '/', q, body)
            code = 200 if r else 404
        except Exception as ex:
            code, r = 500, (TEXT, 'error: %s\n' % ex)
        ctype, data = r or (HTML, '<html><head><title>404 Not Found</title></head><body>Not found</body></html>')
        data = data.encode('utf-8')
        self.send_response(code)
        self.send_header('Content-Type', ctype)
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        if self.command != 'HEAD':
            self.wfile.write(data)

    do_HEAD = do_GET


def main():
    server = ThreadingHTTPServer(('127.0.0.1', 18080), Handler)
    server.daemon_threads = True
    import mail
    mail.start()
    server.serve_forever()


if __name__ == '__main__':
    main()
